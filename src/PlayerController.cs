using TMPro;
using UnityEngine;

/// <summary>
/// The first-person player. In Play mode the mouse turns the body and tilts the Camanchor (the
/// camera hangs under it), Horizontal and Vertical walk, and the Interactable the camera looks at
/// on layer 10 within reach shows its description; E uses it.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController thePlayer;

    public Transform Camanchor;
    public float horizontalSensivity = 2f;
    public float verticalSensivity = 2f;
    public float speed = 2f;
    public float reach = 2f;
    public TextMeshProUGUI hint;

    private void Awake()
    {
        thePlayer = this;
    }

    private void Update()
    {
        if (InputManager.instance.Mode != InputManager.UserMode.Play)
        {
            return;
        }
        transform.Rotate(0f, Input.GetAxis("Mouse X") * horizontalSensivity, 0f);
        Camanchor.Rotate(-Input.GetAxis("Mouse Y") * verticalSensivity, 0f, 0f);
        transform.position += (transform.right * Input.GetAxis("Horizontal") +
                               transform.forward * Input.GetAxis("Vertical")) * speed * Time.deltaTime;

        Interactable target = null;
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out RaycastHit hit, reach,
                1 << 10))
        {
            target = hit.collider.GetComponent<Interactable>();
        }
        if (target == null || !target.enabled)
        {
            hint.text = "";
            return;
        }
        hint.text = target.description;
        if (Input.GetKeyDown(KeyCode.E) && target.callback != null)
        {
            target.callback();
        }
    }
}
