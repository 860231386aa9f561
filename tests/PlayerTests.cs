/*
 * Drives the ship scene through text commands to check the player's controls: mouse look and
 * walking, which act only in play mode; using an interactable with E, which needs it enabled,
 * unlocked and within reach; and the Tab menu, whose sliders reach the player, audio and colour
 * grading.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;
using static InputManager;

public class PlayerTests : ShipTest
{
    [Fact]
    public void TheMouseTurnsAndTiltsAndTheAxesWalkOnlyInPlayMode()
    {
        // The assertions expect twice the mouse amounts in degrees: 45 turns the body 90° to face
        // +x, and 15 tilts the camera 30° upward.
        Transform body = ship.Find("Player").transform;
        Do("mouse 45 15");
        Assert.Equal(90f, Vector3.Angle(Vector3.forward, body.forward), 2);
        Assert.Equal(30f, Vector3.Angle(body.forward, Camera.main.transform.forward), 2);
        Assert.True(Camera.main.transform.forward.y > 0f);
        Do("walk 0 1 1");
        Assert.Equal(2f, body.position.x, 2);

        // Tab switches to the UI mode, so the same mouse and walk commands must leave the body at
        // x = 2, still facing +x.
        Do("key Tab", "mouse 45 0", "walk 0 1 1");
        Assert.Equal(2f, body.position.x, 2);
        Assert.True(body.forward == Vector3.right);
    }

    [Fact]
    public void TheCameraUsesOnlyEnabledInteractablesOnLayerTenWithinReach()
    {
        var hint = Get<TextMeshProUGUI>("Hint");
        var map = Get<Interactable>("NavigationMap");
        int used = 0;
        map.callback = () => used++;
        Do("face NavigationMap", "key E");
        Assert.Equal("", hint.text);

        // Only once this flag is set does E reach the map, showing its hint and calling the
        // callback.
        Do("flag Lee_Questrecieved", "key E");
        Assert.Equal("Plot the route on the map", hint.text);
        Assert.Equal(1, used);

        // The disabled map does nothing, the map out of reach clears the hint, and a null callback
        // must not fail; the count stays at one throughout.
        map.enabled = false;
        Do("key E");
        map.enabled = true;
        Do("walk 0 -1 1", "key E");
        Assert.Equal("", hint.text);
        map.callback = null;
        Do("face NavigationMap", "key E");
        Assert.Equal(1, used);
    }

    [Fact]
    public void TabOpensTheMenuWhoseSlidersAndButtonsWork()
    {
        Do("key Tab");
        Assert.True(ship.Find("Menu").activeSelf);
        Assert.Equal(UserMode.UI, instance.Mode);
        // A chosen weapon's HUD grows to 1.2 in the tower tests, so a scale of one shows that
        // number keys are ignored while the menu is open.
        Do("key Alpha2");
        Assert.True(ship.Find("Weapon2HUD").transform.localScale == Vector3.one);

        // One sensitivity slider sets both axes, brightness becomes the gamma's w beside a fixed
        // 0.9, 1, 1, and contrast passes straight through.
        Do("slide Sensitivity 5", "slide Volume 0.25", "slide Brightness 0.6", "slide Contrast 30", "click Controls");
        Assert.Equal(5f, PlayerController.thePlayer.verticalSensivity);
        Assert.Equal(5f, PlayerController.thePlayer.horizontalSensivity);
        Assert.Equal(0.25f, AudioListener.volume);
        var grading = Get<PostProcessVolume>("PostProcess").profile.GetSetting<ColorGrading>();
        Assert.Equal(new Vector4(0.9f, 1f, 1f, 0.6f), grading.gamma.value);
        Assert.Equal(30f, grading.contrast.value);
        Assert.False(ship.Find("SettingsA").activeSelf);
        Assert.True(ship.Find("SettingsB").activeSelf);
        Do("click Back");
        Assert.True(ship.Find("SettingsA").activeSelf);
        Assert.False(ship.Find("SettingsB").activeSelf);

        Do("key Tab");
        Assert.False(ship.Find("Menu").activeSelf);
        Assert.Equal(UserMode.Play, instance.Mode);
    }
}
