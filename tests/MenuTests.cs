/*
 * Checks the start menu and the battle map: which buttons show, what they open and where Escape
 * leads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartMenuShowsTipsGoesBackAndOpensTheBattleMap()
    {
        Open("Start");
        const string menu = "scene Start\nbutton Start\nbutton Tips\n";
        Assert.Equal(menu, Run("look"));
        var tips = Run("button Tips", "look");
        Assert.Contains("text TipsPanelText: Buy soldiers", tips);
        Assert.Contains("button Back", tips);
        Assert.DoesNotContain("button Start", tips);
        Assert.DoesNotContain("button Tips", tips);
        Assert.Equal(menu, Run("button Back", "look"));
        Assert.StartsWith("scene Battles\n", Run("button Start", "look"));
    }

    [Fact]
    public void BattleMapShowsTheUnlockedLevelsAndOpensThem()
    {
        // A level file holding n lists that side's levels 1 to n, so 3 shows UK1 to UK3 and UK4 is
        // not found.
        Write("PlayerData/levelDataUK.txt", "3");
        Open("Battles");
        Assert.Equal("scene Battles\nbutton UK1\nbutton Russian1\nbutton UK2\nbutton UK3\n", Run("look"));
        Assert.Equal("no button UK4\n", Run("button UK4"));
        Assert.StartsWith("scene UK - Level3\n", Run("button UK3", "look"));
    }

    [Fact]
    public void BattleMapShowsFinalPastFiveAndEscapeGoesBackToStart()
    {
        // UK at 6 alone does not show Final; it appears once Russian also reads 6.
        Write("PlayerData/levelDataUK.txt", "6");
        Write("PlayerData/levelDataRussian.txt", "5");
        Open("Battles");
        Assert.DoesNotContain("Final", Run("look"));
        Write("PlayerData/levelDataRussian.txt", "6");
        Open("Battles");
        Assert.Contains("button Final", Run("look"));
        Assert.StartsWith("scene Russian - Level5\n", Run("button Russian5", "look"));
        Open("Battles");
        Assert.StartsWith("scene Start\n", Run("press Escape", "look"));
    }
}
