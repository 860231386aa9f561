/*
 * Plays the tower defence game: the portal's foes and waves, coin rewards, shops, building towers
 * from stock, and shooting and upgrades. Spawned adds every foe clone it sees to a set, so it
 * counts foes that have since been destroyed. It is sampled after each wait, which is why the
 * tests can compare counts over time. The long tests turn the sea off first.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TowerDefenceTests : ShipTest
{
    readonly HashSet<GameObject> foes = new();

    int Spawned()
    {
        foes.UnionWith(Engine.SceneObjects().Where(found => found.name == "Foe(Clone)"));
        return foes.Count;
    }

    int Coins => TDactor.instance.coins;

    [Fact]
    public void ThePortalSendsFoesAlongTheWaypointsAndTheFirstThroughEndsTheGame()
    {
        WithoutSea();
        // Using the portal shows its screen and changes its description. The first foe then
        // appears between 1.9 and 2.1 seconds later.
        Do("wait 10", "face Portal", "key E");
        Assert.True(ship.Find("PortalScreen").activeSelf);
        Assert.Equal("You can't turn it off again!", Get<Interactable>("Portal").description);
        Do("wait 1.9");
        Assert.Equal(0, Spawned());
        Do("wait 0.2");
        Assert.Equal(1, Spawned());
        Do("wait 10");
        Assert.Equal(2, Spawned());
        // The first foe is expected within 0.1 of (33, 0, -0.3) before it passes through. Its
        // disappearance is followed within 1.5 seconds by the fade filter starting to show.
        Assert.True((foes.First().transform.position - new Vector3(33f, 0f, -0.3f)).magnitude < 0.1f);
        Do("wait 12.5");
        Assert.DoesNotContain(foes.First(), Engine.SceneObjects());
        Assert.Equal(0f, Get<Image>("FadeFilter").color.a);
        Do("wait 1.5");
        Assert.True(Get<Image>("FadeFilter").color.a > 0f);
    }

    [Fact]
    public void EachBeatenWavePaysPausesAndSpeedsUpTheNext()
    {
        WithoutSea();
        var waveText = Get<TextMeshProUGUI>("WaveText");
        // Wave 0 is beaten by 60.1 seconds and pays 5 coins.
        Do("face Portal", "key E", "wait 60.1");
        Assert.Equal("Congratulations you Beat Wave #0!", waveText.text);
        Assert.Equal(5, Coins);
        int spawned = Spawned();
        // After that, no foe comes for 29.8 seconds and one comes within the next 0.4. The
        // following foe comes between 6.6 and 6.8 seconds later.
        Do("wait 29.8");
        Assert.Equal(spawned, Spawned());
        Do("wait 0.4");
        Assert.Equal(spawned + 1, Spawned());
        Assert.Equal("", waveText.text);
        Do("wait 6.6");
        Assert.Equal(spawned + 1, Spawned());
        Do("wait 0.2");
        Assert.Equal(spawned + 2, Spawned());
        // Beating wave 1 brings the coins from 5 to 10.
        Do("wait 53");
        Assert.Equal("Congratulations you Beat Wave #1!", waveText.text);
        Assert.Equal(10, Coins);
    }

    [Fact]
    public void ShopsSellTheirTowerOnlyForEnoughCoins()
    {
        // Five purchases are tried, and only three succeed: two normal towers and one ice tower.
        // These spend every coin, and the display reads "0 x".
        Do("face NormalShop", "key E", "face IceShop", "key E", "key E", "face NormalShop", "key E", "key E");
        Assert.Equal(0, Coins);
        Assert.Equal(2, TDactor.instance.T1Count);
        Assert.Equal(1, TDactor.instance.T2Count);
        Assert.Equal("0 x", Get<TextMeshProUGUI>("Coins").text);
    }

    [Fact]
    public void TowersAreBuiltFromStockOnFlatFreeGroundInTheChosenKind()
    {
        // With no tower in stock, the ghost stays hidden and the click builds nothing.
        Do("face BuildGround", "key Mouse0");
        Assert.False(ship.Find("GhostTower").activeSelf);
        Do("face NormalShop", "key E", "key E", "face BuildGround");
        Assert.True(ship.Find("GhostTower").activeSelf);
        // Choosing kinds 3 and 2 with only normal towers in stock builds nothing.
        Do("key Alpha3", "key Mouse0", "key Alpha2", "key Mouse0");
        Assert.Equal(0, Count("Tower(Clone)") + Count("IceTower(Clone)"));

        // Kind 1 builds at the ghost's position and enlarges its HUD, leaving one tower in stock.
        Do("key Alpha1", "key Mouse0");
        Assert.True(ship.Find("Weapon1HUD").transform.localScale == new Vector3(1.2f, 1.2f, 1.2f));
        Assert.True(ship.Find("Tower(Clone)").transform.position == ship.Find("GhostTower").transform.position);
        Assert.Equal("1", Get<TextMeshProUGUI>("Tower1Count").text);
        // The ground under the new tower is taken, so the ghost hides. Neither that spot nor the
        // crates get a second tower.
        Do("key Mouse0");
        Assert.False(ship.Find("GhostTower").activeSelf);
        Do("face Crates", "key Mouse0");
        Assert.Equal(1, Count("Tower(Clone)"));
    }

    [Fact]
    public void TowersShootFoesInRangeAndUpgradeForCoins()
    {
        WithoutSea();
        Do("wait 10", "face NormalShop", "key E", "face BuildGround", "key Mouse0", "face Portal", "key E", "wait 3");
        Assert.Equal(1, Spawned());
        Do("wait 6");
        // The foe and every ball are gone, and the tower has turned from its initial rotation.
        Assert.DoesNotContain(Engine.SceneObjects(), found => found.name == "Foe(Clone)" || found.name == "Ball(Clone)");
        Assert.NotEqual(Quaternion.identity, ship.Find("Tower(Clone)").transform.rotation);

        // Three coins are not enough for the upgrade, but four are, and the upgrade spends all of
        // them.
        TDactor.instance.coins = 3;
        Do("face Tower(Clone)", "key E");
        Assert.Equal(1, Count("Tower(Clone)"));
        TDactor.instance.coins = 4;
        Do("key E");
        Assert.Equal(0, Count("Tower(Clone)"));
        Assert.Equal(1, Count("UpgradedTower(Clone)"));
        Assert.Equal(0, Coins);
    }
}
