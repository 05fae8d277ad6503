/*
 * Opens levels with their letters on, so the letters' timing, pausing and buttons can be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LetterTests : Play
{
    [Fact]
    public void TipsLetterOpensAfterItsTimeStopsTheGameAndItsButtonsCloseIt()
    {
        Open("UK - Level1");
        // The tips letter must show between 0.9 and 1.1 seconds in and set the timescale to 0.
        Run("wait 0.9");
        Assert.DoesNotContain("TipsLetter", Run("look"));
        Run("wait 0.2");
        var letter = Run("look");
        Assert.Contains("text TipsLetterText: Commander, the enemy holds the trenches to the east. Buy soldiers", letter);
        Assert.Contains("image TipsLetterFlag1: UK\nimage TipsLetterFlag2: Russia\nbutton TipsOk\nbutton TipsClose\n", letter);
        Assert.DoesNotContain("End-", letter);
        Assert.Equal(0, Time.timeScale);
        // One TipsClose press still leaves the letter up; after the second it is gone and time
        // runs at 1 again.
        Assert.Contains("button TipsClose", Run("button TipsClose", "look"));
        Assert.DoesNotContain("TipsLetter", Run("button TipsClose", "wait 2", "look"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReinforcementLetterBringsItsSoldiersOnAcceptAndNoneOnDecline()
    {
        Write("boost.txt", "Hp:50\nDamage:0\nSpeed:0\n");
        foreach (var (scene, button, count) in new[] { ("UK - Level1", "Accept", 3), ("Russian - Level2", "Decline", 0) })
        {
            Open(scene);
            var game = Find<MouseCheck>("GameManager");
            // Both TipsOk presses go to the tips letter; the reinforcement letter then appears
            // between 15.0 and 15.2 seconds of play.
            Run("wait 1.1", "button TipsOk", "button TipsOk", "wait 13.9");
            Assert.DoesNotContain("ReinforcementLetter", Run("look"));
            Run("wait 0.2");
            Assert.Contains("text ReinforcementLetterText: Our allies offer reinforcements", Run("look"));
            Assert.Equal(0, Time.timeScale);
            // The button is pressed twice but soldiers come once; by integer division 3 splits
            // into 2 of the first kind and 1 of the second, and 0 into none, and Hp:50 gives them
            // 30 Hp.
            Run($"button {button}", $"button {button}");
            Assert.Equal(new[] { count * 2 / 3, count / 3 }, game.Soliders.Select(kind => kind.Count));
            Assert.All(game.Soliders[0], g => Assert.InRange(g.transform.position.x, -16, -15.9f));
            Assert.All(game.Soliders[0], g => Assert.Equal((30, 30), (g.GetComponent<Soldier>().Hp, g.GetComponent<Soldier>().MaxHp)));
            Assert.DoesNotContain("ReinforcementLetter", Run("look"));
            Assert.Equal(1, Time.timeScale);
        }
    }
}
