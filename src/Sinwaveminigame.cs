/*
 * Runs an antenna tuning minigame. Interacting with the object tweens the camera to Camanchor,
 * switches input to UI mode and pulls depth-of-field focus close. While the game is active, two
 * Pseudobutton values drive the modulator wave's stretch factors. Once both factors are near the
 * master wave's values, the camera and input are restored and Calibration_done is set, which
 * QuestManager reads.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Sinwaveminigame : MonoBehaviour
{
   public PostProcessVolume ppv;
   public Transform Camanchor;
   private bool active;

   public SinWave masterwave;
   public SinWave modulatorwave;
   public Pseudobutton Turner1;
   public Pseudobutton Turner2;

   public Material winmaterial;

   private void Start()
   {
      GetComponent<Interactable>().callback = StartMinigame;
   }

   private void Update()
   {
      if (active)
      {
         modulatorwave.stretchfactorX = Turner1.value;
         modulatorwave.stretchfactorY = Turner2.value;
         // Both tolerances are 5% of the master's stretchfactorX, including the Y comparison. With
         // master X at 0.5, each factor must come within 0.025.
         if (Mathf.Abs(modulatorwave.stretchfactorX-masterwave.stretchfactorX)<masterwave.stretchfactorX*0.05f && Mathf.Abs(modulatorwave.stretchfactorY-masterwave.stretchfactorY)<masterwave.stretchfactorX*0.05f)
         {
            modulatorwave.lr.material = winmaterial;
            endMinigame();
         }
      }
   }

   public void StartMinigame()
   {
      Camera.main.transform.DOMove(Camanchor.position,1f);
      Camera.main.transform.DORotateQuaternion(Camanchor.rotation,1f);
      InputManager.instance.ToggleUIMode();
      active = true;
      // Sets the focus distance to 0.42 for the close-up view, and endMinigame puts it back to
      // 1.4.
      var dof = ppv.profile.GetSetting<DepthOfField>();
      Debug.Log(dof.focusDistance.value);
      dof.focusDistance.value = 0.42f;

   }

   public void endMinigame()
   {
      Camera.main.transform.DOMove(PlayerController.thePlayer.Camanchor.position,1f);
      Camera.main.transform.DORotateQuaternion(PlayerController.thePlayer.Camanchor.rotation,1f);
      InputManager.instance.TogglePlayMode();
      active = false;
      var dof = ppv.profile.GetSetting<DepthOfField>();
      dof.focusDistance.value = 1.4f;
      // Moves the object to layer 0 after the win, the reverse of the layer 10 step QuestManager
      // uses.
      gameObject.layer = 0;
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Calibration_done, true);
   }
}
