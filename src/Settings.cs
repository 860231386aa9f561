using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;


/// <summary>
/// Klasse für die Einstellung des Ingame Menüs
/// Regelt das ändern der Lautstärke,
/// der Helligkeit
/// und des Spielerkonfigurationsbereichs
/// </summary>
public class Settings : MonoBehaviour
{
    public Slider S_Sensitivity;                //Ziehmomente Reglerbereiche
    public Slider S_Volume;
    public Slider S_Brightness;
    public Slider S_Contrast;

    public PostProcessVolume ppv;

    public GameObject SettignsA;                //Ziehmoment für Farfläche Konfiguration
    public GameObject SettignsBControlls;       //Ziehmoment für Schaltknöpfe Konfiguration         

    /// <summary>
    /// Funktion um die Sensitivtät der Spielerkamera über den Regler einzustellen
    /// </summary>
    public void ChangeSensitivity()
    {       
        // One slider drives both look axes.
        PlayerController.thePlayer.horizontalSensivity = S_Sensitivity.value;
        PlayerController.thePlayer.verticalSensivity = S_Sensitivity.value;
    }
    /// <summary>
    /// Funktion um die Soundlautstärke über den Regler einzustellen
    /// </summary>
    public void ChangeVolume()
    {
        // This volume is global to all audio and runs from 0 to 1.
        AudioListener.volume = S_Volume.value;
    }

    /// <summary>
    /// Funktion um die helligkeit über den Regler einzustellen
    /// </summary>
    public void ChangeBrightness()
    {      
        // Only w follows the slider; xyz stays a fixed tint with slightly reduced red. The profile
        // must contain ColorGrading, or GetSetting returns null.
        ppv.profile.GetSetting<ColorGrading>().gamma.value = new Vector4(0.9f, 1, 1, S_Brightness.value);
    }
    public void ChangeContrast()
    {
        // The slider value is written directly, so the slider's range sets the contrast range.
        ppv.profile.GetSetting<ColorGrading>().contrast.value = S_Contrast.value;
    }

    /// <summary>
    /// Funktion um den Spieler ins den Konfiguratiosbereich zu schicken
    /// Trifft nur die Konfiguration wenn der Knopf in der aktuellen Scene gedrückt wird
    /// </summary>
    public void GoControlls()
    {
        // The two panels are always switched as a pair, so only one of them is shown.
        SettignsA.SetActive(false);
        SettignsBControlls.SetActive(true);
    }
    /// <summary>
    /// Funktion um den Spieler von dem Konfiguratiosbereich wieder auf den Startbereich zu schicken
    /// Trifft nur die Konfiguration wenn der Knopf in der aktuellen Scene gedrückt wird
    /// </summary>
    public void EndControlls()
    {
        SettignsA.SetActive(true);
        SettignsBControlls.SetActive(false);
    }

}
