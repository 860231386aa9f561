/*
 * Shows short TextMeshPro hints: leaving the trigger shows the menu hint once, Stickermessage and
 * Broadcastry show their own hints, and each schedules Endsticekrmessage to clear the text after
 * ten seconds.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Erklärt sich von selbst
/// </summary>
public class Tutorial : MonoBehaviour
{
    public TextMeshProUGUI Tutorialmessage;
    /// <summary>
    /// Set on the first trigger exit so later exits leave the text alone.
    /// </summary>
    bool done;
    void OnTriggerExit(Collider other)
    {
        if (done)
            return;
        else 
        {           
            Tutorialmessage.text = "Press Tab for ingame menu ";
            Invoke("Endsticekrmessage", 10f);
            done = true;
        }            
    }
    public void Stickermessage()
    {
        Tutorialmessage.text = "Press R to place sticker";
        Invoke("Endsticekrmessage", 10f);
    }
    void Endsticekrmessage()
    {
        Tutorialmessage.text = "";
    }
    public void Broadcastry()
    {
        Tutorialmessage.text = "Everything is ready. \nyou can Start the podcast below deck. ";
        Invoke("Endsticekrmessage", 10f);
    }
}
