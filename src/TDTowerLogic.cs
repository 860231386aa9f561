/*
 * Aims a tower at an enemy reported through trigger contact, turning the parent toward it and
 * firing Ball from the spawnpoints in turn every SecondsPerShot. Normal towers can be upgraded by
 * replacing the whole tower with UpgradedPrefab.
 */
using UnityEngine;

public class TDTowerLogic : MonoBehaviour
{
    private Vector3 TargetLocation;
    private bool HaveTarget;
    public LayerMask Enemies;
    private Vector3 viewdirection;
    private float Secondstillshot;
    public Rigidbody Ball;

    public Transform[] Spawnpoints;

    public float SecondsPerShot = 3f;
    public float InitialBallSpeed = 3f;

    public bool normalTower;
    public int towerlvl;
    public int Upprice;
    public Transform UpgradedPrefab;
    public Interactable inter;

    private int it;


    private void Start()
    {
        if (normalTower)
        {
            inter.callback = TryUpgrade;
        }
    }

    private void FixedUpdate()
    {
        Secondstillshot -= Time.fixedDeltaTime;
        if (HaveTarget)
        {
            // Zeroing y keeps the turn to yaw only. A Lerp factor of 0.2 moves the rotation 20% of
            // the remaining way each step.
            viewdirection = transform.parent.position - TargetLocation;
            viewdirection.y = 0f;
            transform.parent.rotation = Quaternion.Lerp(transform.parent.rotation, Quaternion.LookRotation(viewdirection, Vector3.up), 0.2f);
            if (Secondstillshot < 0f)
            {
                Secondstillshot = SecondsPerShot;
                Rigidbody shot = Instantiate(Ball, Spawnpoints[it].position, Spawnpoints[it].rotation);
                // Velocity grows with distance to a point 0.8 above the target. A target 5 units
                // away at speed 3 gets 15 units per second, so flight time is about
                // 1/InitialBallSpeed, ignoring gravity.
                shot.velocity =
                    ((TargetLocation + new Vector3(0f,0.8f,0f)) - Spawnpoints[it].position) * InitialBallSpeed;
                // Cycles round-robin through Spawnpoints.
                it++;
                if (it >= Spawnpoints.Length)
                {
                    it = 0;
                }
            }
      
        }
      

        // Cleared every step, so the target always comes from the latest trigger callbacks. Unity
        // runs those after FixedUpdate, so each step aims at the previous step's target.
        HaveTarget = false;
    }

    private void OnTriggerStay(Collider other)
    {
        // Only the first collider reported in a step becomes the target.
        if (!HaveTarget)
        {
            HaveTarget = true;
            TargetLocation = other.transform.position;
        }
    }


    /// <summary>
    /// Spawns the upgrade at this transform's pose and destroys the parent, which removes the whole
    /// current tower.
    /// </summary>
    public void TryUpgrade()
    {
        if (TDactor.instance.coins >= Upprice)
        {
            Instantiate(UpgradedPrefab, transform.position, transform.rotation);
            Destroy(transform.parent.gameObject);
            TDactor.instance.coins -= Upprice;
        }
        else
        {
            Debug.Log("Not enought coin to upgrade");
        }
    }
}
