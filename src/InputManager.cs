using UnityEngine;

/// <summary>
/// Knows whether the player plays or works a UI. Tab opens and closes the in-game menu and
/// switches the mode with it.
/// </summary>
public class InputManager : MonoBehaviour
{
    public enum UserMode
    {
        Play,
        UI
    }

    public static InputManager instance;

    public UserMode Mode = UserMode.Play;
    public GameObject Menu;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            bool open = !Menu.activeSelf;
            Menu.SetActive(open);
            if (open)
            {
                ToggleUIMode();
            }
            else
            {
                TogglePlayMode();
            }
        }
    }

    public void ToggleUIMode()
    {
        Mode = UserMode.UI;
    }

    public void TogglePlayMode()
    {
        Mode = UserMode.Play;
    }
}
