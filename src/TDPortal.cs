/*
 * Drives tower-defence waves. Activate starts the portal, and FixedUpdate then ends each wave
 * after 60 seconds, pays coins into TDactor, shortens the spawn interval and spawns Foe objects
 * that follow Waypoints. Setting ending fades the filter image in, and the static instance is set
 * in Start.
 */
using System.Timers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Timer = System.Timers.Timer;

public class TDPortal : MonoBehaviour
{
    public GameObject Screen;
    public Foe CreeperPrefab;

    public float InitialSecondsPerFoe = 10f;
    /// <summary>
    /// Shrinks by 5% after every spawn and is reset from InitialSecondsPerFoe on the first spawn of
    /// each new wave.
    /// </summary>
    private float SecondsPerFoe = 10;
    private float SecondstillFoe;

    public Transform[] Waypoints;

    public AudioClip Äktschn;

    private bool active;
    private int wave;

    private float currentwavestartedAt;
    private bool newwave;

    public TextMeshProUGUI wavedisplay;

    public static TDPortal instance;

    public Image filter;
    public bool ending;

    private void Start()
    {
        instance = this;
        GetComponent<Interactable>().callback = Activate;
    }

    private void FixedUpdate()
    {
        // A wave lasts 60 seconds after currentwavestartedAt, which Activate sets.
        if (currentwavestartedAt + 60 < Time.time && active)
        {
            
            // Pays 5 coins per wave index. wave starts at 0, so the first pass adds 0 coins and
            // shows #0, and the next adds 5.
            TDactor.instance.coins += 5*wave;
            wavedisplay.text = "Congratulations you Beat Wave #" + wave + "!";
            wave++;
            newwave = true;
            InitialSecondsPerFoe *= 0.7f;
            // Starts a 30-second break with no spawns. Setting currentwavestartedAt 30 s ahead
            // means the next wave ends 90 s from now. The base interval drops by 30% per wave, for
            // example 10, then 7, then 4.9.
            SecondstillFoe = 30f;
            currentwavestartedAt = Time.time+30f;
        }

        SecondstillFoe -= Time.fixedDeltaTime;
        if (SecondstillFoe <= 0 && active)
        {
            // The first spawn after a break resets the shrinking interval to the new, shorter
            // base.
            if (newwave)
            {
                wavedisplay.text = "";
                SecondsPerFoe = InitialSecondsPerFoe;
                newwave = false;
            }
            SecondstillFoe = SecondsPerFoe;
            var creep = Instantiate(CreeperPrefab, transform.position, transform.rotation);
            creep.Waypoints = Waypoints;
            creep.NextWaypoint();
            // For example, intervals of 10, 9.5, 9.025 within one wave.
            SecondsPerFoe *= 0.95f;
        }

        if (ending)
        {
            // Alpha rises 0.01 per physics step, so a fade from 0 to 1 takes about 2 seconds at a
            // 0.02 s step.
            filter.color = new Color(filter.color.r,filter.color.g,filter.color.b,filter.color.a+0.01f);
        }
    }
    

    public void Activate()
    {
        active = true;
        Screen.SetActive(true);
        SecondstillFoe = 2f;
        GetComponent<Interactable>().description = "You can't turn it off again!";
        AudioSource auds = GetComponent<AudioSource>();
        auds.clip = Äktschn;
        auds.Play();
        currentwavestartedAt = Time.time;
    }

    public void Triggerend()
    {
        // Invoke finds End by its name string, so renaming End stops the fade from starting.
        Invoke("End",1f);
    }

    public void End()
    {
        ending = true;
    }
}
