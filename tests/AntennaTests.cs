/*
 * Drives two ship interactions through scripted steps and checks the game's state after each. The
 * antenna test shows that calibration is refused until the Interview_done flag is set. Once
 * calibration opens, it sets UI mode, a focus distance of 0.42 and the minigame camera view. When
 * both knobs match, everything is restored and the antenna refuses again. The button test presses
 * the big red button three times and checks the confetti, spawners, nuggets, horn clips and button
 * position after each press.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;
using static PublicEnums;
using static InputManager;

public class AntennaTests : ShipTest
{
    [Fact]
    public void CalibratingTheAntennaEndsOnceBothKnobsMatchTheMasterWave()
    {
        var focus = Get<PostProcessVolume>("PostProcess").profile.GetSetting<DepthOfField>().focusDistance;
        Do("face Antenna", "key E");
        // With no Interview_done flag, using the antenna leaves the mode at Play.
        Assert.Equal(UserMode.Play, instance.Mode);

        Do("flag Interview_done", "face Antenna", "key E", "wait 1");
        Assert.Equal(UserMode.UI, instance.Mode);
        Assert.Equal(0.42f, focus.value);
        Assert.True(Camera.main.transform.position == ship.Find("MinigameView").transform.position);
        // After these drags the knobs do not yet match. One more -10 on Knob2, making -20 in all,
        // ends the minigame.
        Do("drag Knob1 30", "drag Knob2 -10");
        Assert.Equal(UserMode.UI, instance.Mode);

        Do("drag Knob2 -10", "wait 1");
        Assert.Equal("Win", Get<LineRenderer>("ModulatorWave").material.name);
        Assert.Equal(UserMode.Play, instance.Mode);
        Assert.Equal(1.4f, focus.value);
        Assert.True(Camera.main.transform.position == PlayerController.thePlayer.Camanchor.position);
        Assert.Equal(0, ship.Find("Antenna").layer);
        Assert.True(GetDialogFlag(DialogFlag.Calibration_done));
        Do("face Antenna", "key E");
        Assert.Equal(UserMode.Play, instance.Mode);
    }

    [Fact]
    public void TheBigRedButtonShowsThenSpawnsThenOnlyHonks()
    {
        var button = Get<Interactable>("BigRedButton");
        var sound = Get<AudioSource>("BigRedButton");
        Transform top = ship.Find("Button").transform;
        Do("face BigRedButton", "key E", "wait 0.1");
        Assert.True(top.position.y < 1.25f);
        Do("wait 0.1");
        Assert.True(ship.Find("Confetti").activeSelf);
        Assert.Equal("Push the button again.", button.description);
        // The second press, with 3.1 seconds of waiting, leaves NuggetSpawner1 inactive.
        Do("key E", "wait 3.1");
        Assert.False(ship.Find("NuggetSpawner1").activeSelf);

        Do("key E", "wait 0.2");
        Assert.Equal("horn2", sound.clip.name);
        Assert.Equal("Are you sure??", button.description);
        Assert.True(ship.Find("NuggetSpawner2").activeSelf);
        Do("wait 1.2");
        Assert.True(Count("Nugget(Clone)") > 0);

        // A press about 3.4 seconds after the last one plays horn3 and returns the top to
        // ButtonOut.
        Do("wait 2", "key E", "wait 1.2");
        Assert.Equal("horn3", sound.clip.name);
        Assert.True(top.position == ship.Find("ButtonOut").transform.position);
    }
}
