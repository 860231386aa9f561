/*
 * Runs a three-press button sequence: each press tweens the button in and plays a horn, and when
 * that tween completes the step for that press count runs, showing the once object, then enabling
 * every spawner, and from the third press on only sliding the button back out. The first two steps
 * disable the Interactable and re-enable it three seconds later with a new description.
 */
using DG.Tweening;
using UnityEngine;

public class TheBigRedButton : MonoBehaviour
{
    int timespushed;
    public GameObject Button;
    public Transform Button_out;
    public Transform Button_pressed;
    public GameObject once;
    public GameObject[] Spawners;
    AudioSource aud;
    public AudioClip horn2;
    public AudioClip horn3;
    // Start is called before the first frame update
    void Start()
    {
        // Push is handed to the Interactable as its callback.
        GetComponent<Interactable>().callback = Push;
        aud = GetComponent<AudioSource>();
    }


    void Push()
    {
        // timespushed counts presses when they start, not when the tween ends; the first press
        // plays whatever clip the AudioSource already holds.
        if(timespushed == 0)
        {
            Button.transform.DOMove(Button_pressed.position, .2f).OnComplete(Once);
            aud.Play();
        } 
        else if(timespushed == 1)
        {
            Button.transform.DOMove(Button_pressed.position, .2f).OnComplete(Twice);
            aud.clip = horn2;
            aud.Play();
        }
        else 
        {
            Button.transform.DOMove(Button_pressed.position, .2f).OnComplete(Trice);
            aud.clip = horn3;
            aud.Play();
        }
            
        timespushed++;
    }
    void Once()
    {
        Button.transform.DOMove(Button_out.position, 1);
        once.SetActive(true);
        GetComponent<Interactable>().enabled = false;
        GetComponent<Interactable>().description = "Push the button again.";
        // Invoke finds the method by its name string, so renaming ReactivateDiscription silently
        // stops the re-enable.
        Invoke("ReactivateDiscription", 3);
    }
    void Twice()
    {
        Button.transform.DOMove(Button_out.position, 1);
        foreach (GameObject child in Spawners)
        {
            child.SetActive(true);
        }
        GetComponent<Interactable>().enabled = false;
        GetComponent<Interactable>().description = "Are you sure??";
        Invoke("ReactivateDiscription", 3);
    }
    void Trice()
    {
        Button.transform.DOMove(Button_out.position, 1);
    }
    void ReactivateDiscription()
    {
        GetComponent<Interactable>().enabled = true;
    }
}
