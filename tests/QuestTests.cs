/*
 * Sets dialog flags through "flag" commands and checks how the quest manager turns them into quest
 * descriptions, checkmarks, newly usable objects, tutorial text and inventory changes. It also
 * covers placing stickers. The helpers read the live quest manager and tutorial text, and they
 * count placed stickers by name prefix. EveryInterview sets the twelve flags that complete every
 * crew interview.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static PublicEnums;

public class QuestTests : ShipTest
{
    QuestManager Quests => Get<QuestManager>("QuestManager");

    string Tutorial => Get<TextMeshProUGUI>("TutorialText").text;

    int Stickers() => Engine.SceneObjects().Count(found => found.name.StartsWith("Sticker"));

    void Flags(params string[] flags) => Do(flags.Select(flag => "flag " + flag).ToArray());

    void EveryInterview() => Flags("Iron_Quest_started", "Duck_Quest_started", "Duck_Quest_finished", "Interview_done",
        "Lemon1_Quest_started", "Lemon2_Quest_started", "Lemon2_Quest_finished", "Lee_Questrecieved",
        "Compas_Questrecieved", "Lee_Interviewdone", "Laptop_quest_started", "Laptop_quest_finished");

    [Fact]
    public void EachFlagMovesItsCrewMemberOneStageAndAnEarlyOneWaits()
    {
        // Duck_Quest_started arrives before Iron_Quest_started has been handled, so Twig moves
        // only to his first stage now and takes the second a frame later.
        Flags("Duck_Quest_started", "Iron_Quest_started");
        Assert.StartsWith("Twig has asked you", Quests.twigQuest.Description);
        Do("wait 0.02");
        Assert.StartsWith("Twig is looking", Quests.twigQuest.Description);
        // Both flags here also move Twig only one stage at a time. The antenna becomes usable at
        // once, but the checkmark appears only after another frame.
        Flags("Interview_done", "Duck_Quest_finished");
        Assert.Equal("Twig is waiting for you to interview him.", Quests.twigQuest.Description);
        Assert.Equal(Ship.Interactables, ship.Find("Antenna").layer);
        Do("wait 0.02");
        Assert.True(ship.Find("TwigCheckmark").activeSelf);

        // The map stays off the interactable layer until the interviews unlock it.
        Assert.Equal(0, ship.Find("NavigationMap").layer);
        EveryInterview();
        Assert.Equal(Ship.Interactables, ship.Find("NavigationMap").layer);
        Assert.StartsWith("You have succesfully collected Rénes", Quests.dudeQuest.Description);
        Assert.StartsWith("You have succesfully collected Lees", Quests.LeeQuest.Description);
        Assert.StartsWith("You have succesfully collected Louises", Quests.louiseQuest.Description);
        Assert.True(new[] { "ReneCheckmark", "LeeCheckmark", "LouiseCheckmark" }.All(name => ship.Find(name).activeSelf));
        // The preparation checkmark still needs Calibration_done.
        Assert.False(ship.Find("PrepCheckmark").activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CalibrationAndEveryInterviewEndThePreparationOnceInEitherOrder(bool calibratedFirst)
    {
        if (calibratedFirst)
        {
            Flags("Calibration_done");
            Assert.StartsWith("You have succesfulyl calibrated the antenna.", Quests.Prepquest.Description);
            Assert.False(ship.Find("PrepCheckmark").activeSelf);
        }
        EveryInterview();
        // When calibratedFirst is true, this sets the flag a second time, and the ending is
        // expected only once.
        Flags("Calibration_done");
        Do("wait 0.02");
        Assert.StartsWith("You have succesfully calibrated the antenna and interviewed", Quests.Prepquest.Description);
        Assert.True(ship.Find("PrepCheckmark").activeSelf);
        Assert.Equal(Ship.Interactables, ship.Find("RecordingBooth").layer);
        Assert.StartsWith("Everything is ready.", Tutorial);
        // The ready message clears after ten seconds and has not come back one second later.
        Do("wait 10");
        Assert.Equal("", Tutorial);
        Do("wait 1");
        Assert.Equal("", Tutorial);
    }

    [Fact]
    public void TheLaptopIsFetchedFixedAndGivenAway()
    {
        var inventory = Get<InventoryLogic>("Inventory");
        Flags("LaptopBroken_get");
        Assert.True(inventory.Contains("Laptop"));
        Assert.True(GetDialogFlag(DialogFlag.Laptop_in_inventory));

        // The fixed laptop replaces the broken one rather than joining it, and the two inventory
        // flags swap.
        Flags("LaptopFixed_get");
        Assert.Single(inventory.items);
        Assert.StartsWith("note: Wonderful idea!", inventory.items[0].Description);
        Assert.False(GetDialogFlag(DialogFlag.Laptop_in_inventory));
        Assert.True(GetDialogFlag(DialogFlag.LaptopFixed_in_inventory));

        Flags("LaptopFixed_give_away");
        Assert.Empty(inventory.items);
        Assert.False(GetDialogFlag(DialogFlag.LaptopFixed_in_inventory));
    }

    [Fact]
    public void GiveAwaysTakeOneItemAndTheLemonFlagWaitsForTheLastLemon()
    {
        var inventory = Get<InventoryLogic>("Inventory");
        // Two lemons are held, so one handled Lemon_give_away leaves a lemon in the inventory.
        // Lemon_in_Inventory stays set, and the give-away flag reads false again afterwards.
        Do("flag Lemon_in_Inventory", "give Lemon", "give Lemon", "give Iron", "give Duck", "flag Lemon_give_away");
        Assert.True(GetDialogFlag(DialogFlag.Lemon_in_Inventory));
        Assert.False(GetDialogFlag(DialogFlag.Lemon_give_away));
        // The second lemon, the iron and the duck are each taken once. Compass_give_away with no
        // compass held still reads false.
        Flags("Lemon_give_away", "Iron_give_away", "Duck_give_away", "Compass_give_away");
        Assert.False(GetDialogFlag(DialogFlag.Lemon_in_Inventory));
        Assert.False(GetDialogFlag(DialogFlag.Compass_give_away));
        Assert.Empty(inventory.items);
    }

    [Fact]
    public void StickersNeedTheFlagAndAWallWithinReach()
    {
        // Without the Sticker flag, R places nothing even at a wall within reach.
        Do("face Wall", "key R");
        Assert.Equal(0, Stickers());

        Do("flag Sticker", "key R");
        Assert.Equal("Press R to place sticker", Tutorial);
        GameObject placed = Engine.SceneObjects().Single(found => found.name.StartsWith("Sticker"));
        // The sticker sits on the wall at x = -3.89, faces +x, takes one of the valid colours and
        // is tilted no more than 40° from upright.
        Assert.Equal(-3.89f, placed.transform.position.x, 4);
        Assert.True(placed.transform.forward == Vector3.right);
        Assert.Contains(placed.GetComponent<SpriteRenderer>().color, Get<Sticker>("Player").validColors);
        Vector3 up = placed.transform.rotation * Vector3.up;
        Assert.InRange(Vector3.Angle(up, Vector3.up), 0f, 40f);

        // Out of reach, R adds no second sticker, and the tutorial hint clears after ten seconds.
        Do("walk 0 -1 1", "key R", "wait 10");
        Assert.Equal(1, Stickers());
        Assert.Equal("", Tutorial);
    }

    [Fact]
    public void LeavingTheStartShowsTheMenuHintOnce()
    {
        Do("walk 0 1 2");
        Assert.Equal("Press Tab for ingame menu ", Tutorial);
        Do("wait 10");
        Assert.Equal("", Tutorial);
        // Leaving the start a second time must not bring the menu hint back.
        Do("walk 0 -1 2", "walk 0 1 2");
        Assert.Equal("", Tutorial);
    }
}
