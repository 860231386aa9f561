using UnityEngine;

/// <summary>
/// A knob of the antenna minigame: dragging the mouse sideways over it turns its value.
/// </summary>
public class Pseudobutton : MonoBehaviour
{
    public float value;
    public float sensitivity = 0.01f;

    private void OnMouseDrag()
    {
        value += Input.GetAxis("Mouse X") * sensitivity;
    }
}
