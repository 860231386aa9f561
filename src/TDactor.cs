/*
 * Handles the player's side of tower defence. It holds coins and tower stock, lets keys 1, 2 and 3
 * pick the build mode, and raycasts from the camera to place a preview. The spot is checked for
 * free space and flatness, and a click spends stock to place a tower. Counters are redrawn every
 * frame, and the static instance lets TDPortal, TDShop and TDTowerLogic reach the shared coins and
 * stock.
 */
using TMPro;
using UnityEngine;

public class TDactor : MonoBehaviour
{
    enum Buildmode
    {
        NONE, NORMAL, ICE
    }

    /// <summary>
    /// Increased by TDPortal at wave ends and reduced by TDShop and by tower upgrades.
    /// </summary>
    public int coins;

    public TextMeshProUGUI coindisplay;

    public Transform Weapon1HUD;
    public Transform Weapon2HUD;

    public TextMeshProUGUI W1CountDisplay;
    public TextMeshProUGUI W2CountDisplay;

    public int T1Count;
    public int T2Count;

    public float reach = 3f;

    public Transform virtualTower;
    public Transform TowerPrefab;
    /// <summary>
    /// Taken from the normal preview only, so the red and white tint shows on the normal preview,
    /// not the ice one.
    /// </summary>
    private Material vTowermat;
    
    public Transform virtualIceTower;
    public Transform IceTowerPrefab;
    
    public LayerMask lmask;

    private bool canbuild;
    private bool legitBuildingplace;
    /// <summary>
    /// Starts in NORMAL mode, while the preview's visibility is decided by the raycast branch each
    /// frame.
    /// </summary>
    private Buildmode myBuildmode=Buildmode.NORMAL;

    /// <summary>
    /// Kept as a field so OnDrawGizmos can draw the last probe position.
    /// </summary>
    private RaycastHit hit;

    public LayerMask testmask;

    public static TDactor instance;
    private void Start()
    {
        instance = this;
        vTowermat = virtualTower.GetComponentInChildren<MeshRenderer>().material;
    }
    

    // Update is called once per frame
    void Update()
    {
       
        // Mode keys work only in Play mode, so they are ignored while a minigame holds UI mode.
        if (InputManager.instance.Mode == InputManager.UserMode.Play && Input.GetKeyDown(KeyCode.Alpha3))

        {
            myBuildmode = Buildmode.NONE;
            Weapon1HUD.localScale = new Vector3(1f, 1f, 1f);
            Weapon2HUD.localScale = new Vector3(1f, 1f, 1f);

            virtualTower.gameObject.SetActive(false);
            virtualIceTower.gameObject.SetActive(false);
        }

        if (InputManager.instance.Mode == InputManager.UserMode.Play && Input.GetKeyDown(KeyCode.Alpha1))
        {
            myBuildmode = Buildmode.NORMAL;
            Weapon1HUD.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Weapon2HUD.localScale = new Vector3(1f, 1f, 1f);
            virtualTower.gameObject.SetActive(true);
            virtualIceTower.gameObject.SetActive(false);
            

        }
        
        if (InputManager.instance.Mode == InputManager.UserMode.Play && Input.GetKeyDown(KeyCode.Alpha2))
        {
            myBuildmode = Buildmode.ICE;
            Weapon1HUD.localScale = new Vector3(1f, 1f, 1f);
            Weapon2HUD.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            virtualTower.gameObject.SetActive(false);
            virtualIceTower.gameObject.SetActive(true);
            

        }

        if (myBuildmode!=Buildmode.NONE && InputManager.instance.Mode == InputManager.UserMode.Play)
        {
            
            if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, reach,
                lmask))
            {

                // The box is 0.8 by 1 by 0.8, resting on the hit point, and any testmask collider
                // inside it makes the spot invalid.
                legitBuildingplace = !Physics.CheckBox(hit.point + new Vector3(0f, 0.5f, 0f), new Vector3(0.4f, 0.5f, 0.4f), new Quaternion(), testmask);
                // The surface must be within 15 degrees of level, so a 20 degree slope is
                // rejected.
                legitBuildingplace = legitBuildingplace && Vector3.Angle(hit.normal, Vector3.up) < 15f;



                if (legitBuildingplace)
                {
                    vTowermat.color = Color.white;
                }
                else
                {
                    vTowermat.color = Color.red;
                }

                // The preview is shown only when the mode matches, stock remains and the spot is
                // valid. A hidden preview therefore also means there is nothing to place.
                if (myBuildmode == Buildmode.NORMAL && T1Count>0 && legitBuildingplace)
                {
                    virtualTower.gameObject.SetActive(true);
                }
                else
                {
                    virtualTower.gameObject.SetActive(false);
                }

                if (myBuildmode == Buildmode.ICE && T2Count>0 && legitBuildingplace)
                {
                    virtualIceTower.gameObject.SetActive(true);
                }
                else
                {
                    virtualIceTower.gameObject.SetActive(false);
                }
              // Both previews follow the hit point even when hidden, and placement takes its
              // position and rotation from them.
              virtualTower.position = hit.point;
              virtualIceTower.position = hit.point;
              // canbuild records whether this frame's ray hit. When the ray misses,
              // legitBuildingplace keeps its old value, but canbuild being false blocks placement.
              canbuild = true;
            }
            else
            {
                virtualIceTower.gameObject.SetActive(false);
                virtualTower.gameObject.SetActive(false);
                canbuild = false;
            }


            if (Input.GetKeyDown(KeyCode.Mouse0) && canbuild && legitBuildingplace)
            {
              
                if (myBuildmode == Buildmode.NORMAL && T1Count > 0)
                {
                    Instantiate(TowerPrefab, virtualTower.position, virtualTower.rotation);
                    T1Count--;
                  

                }
                else if (myBuildmode == Buildmode.ICE && T2Count > 0)
                {
                    Instantiate(IceTowerPrefab, virtualIceTower.position, virtualIceTower.rotation);
                    T2Count--;
                }
            }

            
        }

        // Counters refresh every frame, even in NONE mode or outside Play mode.
        W1CountDisplay.text = T1Count+"";
        W2CountDisplay.text = T2Count+"";
        coindisplay.text = coins + " x";
    }



    private void OnDrawGizmos()
    {
        // Draws a 0.5 by 1 by 0.5 cube, smaller than the 0.8 by 1 by 0.8 region CheckBox tests.
        Gizmos.DrawCube(hit.point + new Vector3(0f,0.5f,0f), new Vector3(0.5f,1f,0.5f));
    }
}
