/*
 * Checks the enemy waves and how a battle ends: spawn order and pauses, charges from the trenches,
 * winning by reaching the east line and losing when an enemy reaches the west. Both outcomes are
 * also checked against the saved level and kind files.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OutcomeTests : Play
{
    [Fact]
    public void EnemiesComeInTurnRestAfterEachRoundAndChargeWhenTheTrenchesFill()
    {
        Battle(waves: true);
        // The first enemy, an EnemyGrenadier tagged Enemy on layer 9 with x scale -1, must come at
        // about one second, somewhere between x 12.8 and 23.
        maker.GoNum = 2;
        Run("wait 1.05");
        var first = Assert.Single(maker.gameObjects);
        Assert.Equal("EnemyGrenadier(Clone)", first.name);
        Assert.Equal(("Enemy", 9, -1f), (first.tag, first.layer, first.transform.localScale.x));
        Assert.InRange(first.transform.position.x, 12.8f, 23);
        Run("wait 1.1");
        Assert.Equal("EnemyFlamethrower(Clone)", maker.gameObjects[1].name);
        // No enemy follows in the next four seconds; the third comes by 6.55 seconds, after the
        // first has passed x 13.
        Run("wait 4");
        Assert.Equal(2, maker.gameObjects.Count);
        Run("wait 0.4");
        Assert.Equal("EnemyRifleman(Clone)", maker.gameObjects[2].name);
        Assert.True(first.transform.position.x < 13);
        // Enemies that charge ignore the check line and keep walking on from Trench3, and a second
        // later all are west of 7.5.
        Assert.True(Until(() => maker.GoSolider.Count > 2, 20));
        foreach (var enemy in maker.GoSolider.Select(g => g.GetComponent<Soldier>()))
        {
            Assert.True(enemy.stopCheckLine && enemy.Walk && !enemy.Stop && enemy.walkSpeed > 0);
            Assert.Equal("Trench3", enemy.TouchTrenches.name);
        }
        Run("wait 1");
        Assert.All(maker.GoSolider, enemy => Assert.True(enemy.transform.position.x < 7.5f));
    }

    [Fact]
    public void EnemiesChargeOnlyFromATrenchHoldingMoreThanGoNum()
    {
        Battle(waves: true);
        // Ten enemies are placed by hand, five at x 10 and five at x 2 with y from -5 to 4; after
        // six seconds all are halted and none charge, holding only Trench3 and Trench2.
        maker.Timer = true;
        maker.makeTimeLong = 100;
        var enemies = Enumerable.Range(0, 10).Select(i => Enemy(0, i < 5 ? 10 : 2, i - 5)).ToArray();
        maker.gameObjects.AddRange(enemies.Select(enemy => enemy.gameObject));
        Run("wait 6");
        Assert.All(enemies, enemy => Assert.True(enemy.Stop && !enemy.Walk));
        Assert.Equal(new[] { "Trench3", "Trench2" }, enemies.Select(enemy => enemy.TouchTrenches.name).Distinct());
    }

    [Fact]
    public void AChargeReachingTheEastLineWinsAndUnlocksTheNextLevelAndKind()
    {
        Write("PlayerData/levelDataUK.txt", "2");
        var game = Battle("UK - Level2");
        Run("press Alpha1");
        var rifleman = All<Soldier>("Rifleman(Clone)")[0];
        // The rifleman is sent on from each trench in turn with E and Alpha1, and victory must
        // come within 15 seconds.
        foreach (var trench in new[] { "Trench1", "Trench2", "Trench3" })
        {
            Assert.True(Until(() => rifleman.Stop && rifleman.TouchTrenches.name == trench, 10));
            Click(trench);
            Run("press E", "press Alpha1");
        }
        Assert.True(Until(() => game.Victory.activeSelf, 15));
        Assert.Equal(0, Time.timeScale);
        // Winning saves the next level, 3, and adds kind 2 to Data.txt, so the third level's shop
        // offers the flamethrower.
        Assert.Equal("3", Read("PlayerData/levelDataUK.txt"));
        Assert.Equal("012", Read("PlayerData/Data.txt"));
        var map = Run("click 1392 540", "look");
        Assert.StartsWith("scene Battles\n", map);
        Assert.Contains("button UK3", map);
        Assert.Contains("image Image3: FlameThrower", Run("button UK3", "look"));
    }

    [Fact]
    public void AnEnemyReachingTheWestLineLosesAndSavesNothing()
    {
        var game = Battle(waves: true);
        // Only the waves fight here; the loss must come within two minutes, from a collider past x
        // = -19.
        Assert.True(Until(() => game.Lost.activeSelf, 120));
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find("CheckLost").GetComponent<CheckLost>().colliders[0].transform.position.x < -19);
        // Nothing is saved: the files keep 1 and 01, and the map lists only UK1 and Russian1.
        Assert.Equal("1", Read("PlayerData/levelDataUK.txt"));
        Assert.Equal("01", Read("PlayerData/Data.txt"));
        Assert.Equal("scene Battles\nbutton UK1\nbutton Russian1\n", Run("click 1392 540", "look"));
    }
}
