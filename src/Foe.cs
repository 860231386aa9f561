using UnityEngine;

/// <summary>
/// A foe of the tower-defence minigame. It walks the portal's waypoints in order; past the last
/// one it ends the game. A tower's ball that touches it destroys both.
/// </summary>
public class Foe : MonoBehaviour
{
    public Transform[] Waypoints;
    public float speed = 1f;
    private int current = -1;

    public void NextWaypoint()
    {
        current++;
        if (current >= Waypoints.Length)
        {
            TDPortal.instance.Triggerend();
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        if (current < 0 || current >= Waypoints.Length)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, Waypoints[current].position, speed * Time.deltaTime);
        if (transform.position == Waypoints[current].position)
        {
            NextWaypoint();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Rigidbody ball = other.GetComponent<Rigidbody>();
        if (ball != null && !ball.isKinematic)
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }
}
