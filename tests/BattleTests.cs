/*
 * Plays the first UK level with its letters and enemy waves off and checks the battle screen: the
 * shop's kinds, prices and money, purchases and boosts, marching to trenches, trench orders,
 * pausing and camera scrolling. Each test drives the game with typed commands, then reads the
 * scene listing or the soldier and GameManager components.
 */
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    [Fact]
    public void ShopShowsTheUnlockedKindsAndBuysWhatTheMoneyAllows()
    {
        var game = Battle();
        var look = Run("look");
        Assert.Contains("text MoneyText: 50$", look);
        Assert.Contains("image Image1: Rifle\ntext Price1: 10$\ntext Key1: 1\nimage Image2: Grenades\ntext Price2: 20$\ntext Key2: 2\n", look);
        Assert.DoesNotContain("Image3", look);
        // Only kinds one and two are listed, so Alpha3 buys nothing and the only rifleman comes
        // from Alpha1, which takes its 10$ from the starting 50$ and spawns him at x = -16.
        Run("press Alpha3", "press Alpha1");
        var rifleman = Assert.Single(All<Soldier>("Rifleman(Clone)"));
        Assert.Equal(-16, rifleman.transform.position.x);
        Assert.Contains("text MoneyText: 40$", Run("look"));
        Assert.Equal("Rifleman(Clone)", game.Condition.text);
        // 15$ is below the grenadier's 20$ price, so Alpha2 must spawn nothing and leave the money
        // untouched.
        game.Money = 15;
        Run("press Alpha2");
        Assert.Empty(All<Soldier>("Grenadier(Clone)"));
        Assert.Equal(15, game.Money);
    }

    [Fact]
    public void BoughtSoldiersGetTheBoostsOfBoostTxt()
    {
        // Each value is a percentage raise: the expected 30 Hp, 10 damage and 3 speed fit bases of
        // 20, 5 and 2 raised by 50, 100 and 50 percent.
        Write("boost.txt", "Hp:50\nDamage:100\nSpeed:50\n");
        Battle();
        Run("press Alpha1");
        var rifleman = All<Soldier>("Rifleman(Clone)")[0];
        Assert.Equal(30, rifleman.MaxHp);
        Assert.Equal(30, rifleman.Hp);
        Assert.Equal(10, rifleman.damage);
        Assert.Equal(3, rifleman.walkSpeed);
    }

    [Fact]
    public void MoneyRisesByAddMoneyEveryWaitTime()
    {
        var game = Battle();
        // 50$ to 80$ in 3.5 seconds fits the 10$ a second seen in the pause test, with steps at 1,
        // 2 and 3 seconds.
        Run("wait 3.5");
        Assert.Equal(80, game.Money);
        Assert.Contains("text MoneyText: 80$", Run("look"));
    }

    [Fact]
    public void BoughtSoldierMarchesEastAndHaltsAtTheFirstTrench()
    {
        Battle();
        Run("press Alpha1", "wait 1");
        var rifleman = All<Soldier>("Rifleman(Clone)")[0];
        // A second of marching from the spawn at -16 at 2 units a second lands near -14.
        Assert.InRange(rifleman.transform.position.x, -14.1f, -13.9f);
        Run("wait 5");
        Assert.True(rifleman.Stop);
        Assert.False(rifleman.Walk);
        Assert.Equal(GameObject.Find("Trench1"), rifleman.TouchTrenches);
        var x = rifleman.transform.position.x;
        Assert.InRange(x, -8.6f, -8.1f);
        Run("wait 1");
        // A halted soldier must not creep: his x stays exactly the same over another second.
        Assert.Equal(x, rifleman.transform.position.x);
    }

    [Fact]
    public void TrenchOrdersSendTheHaltedSoldiersForwardAndBack()
    {
        var game = Battle();
        Run("press Alpha1", "wait 5");
        var rifleman = All<Soldier>("Rifleman(Clone)")[0];
        var trench1 = GameObject.Find("Trench1");
        // Clicking a trench selects it: its second child is shown and the check and tip texts name
        // it.
        Click("Trench1");
        Assert.True(trench1.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Choose:Trench1", game.CheckText.text);
        Assert.StartsWith("Translate: Press the E key", game.Tips.text);
        Run("press E", "press Alpha1", "wait 1");
        Assert.InRange(rifleman.transform.position.x, -6.5f, -6f);
        Run("wait 4");
        Assert.Equal(GameObject.Find("Trench2"), rifleman.TouchTrenches);
        Click("Trench2");
        Run("press Q", "press Alpha1", "wait 1");
        Assert.InRange(rifleman.transform.position.x, -2.5f, -2f);
        // With 108 pixels per unit, 1392 540 maps to 4 units right of the camera's centre at its
        // height, since (1392 - 960) / 108 = 4; the test expects no trench there, so the selection
        // clears.
        Run("click 1392 540");
        Assert.Equal("Choose:Null", game.CheckText.text);
        Assert.False(GameObject.Find("Trench2").transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void EscapePausesAClickGoesOnAndEscapeWhilePausedLeaves()
    {
        var game = Battle();
        // While paused, two seconds pass with the timescale at 0 and the money stays at 50$.
        Run("press Escape", "wait 2");
        Assert.Contains("text PauseText", Run("look"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(50, game.Money);
        Run("click 1392 540", "wait 1.1");
        Assert.DoesNotContain("PauseText", Run("look"));
        Assert.Equal(60, game.Money);
        // The first Escape pauses again and the second, given while paused, leaves for the map.
        Assert.StartsWith("scene Battles\n", Run("press Escape", "press Escape", "look"));
    }

    [Fact]
    public void WasdMovesTheCameraAndClicksLandUnderTheNewView()
    {
        var game = Battle();
        // One second of D and half a second of W must leave the camera at (10, 5).
        Run("press D 1", "press W 0.5");
        var camera = Camera.main.transform.position;
        Assert.InRange(camera.x, 9.99f, 10.01f);
        Assert.InRange(camera.y, 4.99f, 5.01f);
        // 744 0 maps to x = 10 + (744 - 960) / 108 = 8 and y = 5 + (0 - 540) / 108 = 0 in world
        // units, where Trench3 must be.
        Run("click 744 0");
        Assert.Equal("Choose:Trench3", game.CheckText.text);
    }
}
