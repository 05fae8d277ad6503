/*
 * Checks how units fight once they meet: riflemen stopping and shooting, death and removal,
 * grenadiers' throws and refills, flamethrower sweeps and targeting, hits on soldiers that have
 * moved away, and vehicles. Enemies are instantiated straight from the EnemyMaker's EnemyList
 * beside the player's units, and Until steps frames, at most 60 for each requested second, until
 * the awaited state appears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : Play
{
    [Fact]
    public void RiflemenFacingAnEnemyStopAndShootItEveryCoolDown()
    {
        // Damage:0 keeps the rifleman at his base damage, so each hit takes 5 from the enemy's 20
        // Hp.
        Write("boost.txt", "Hp:100\nDamage:0\nSpeed:0\n");
        Battle();
        Run("press Alpha1");
        var rifleman = All<Soldier>("Rifleman(Clone)")[0];
        var enemy = Enemy(0, -12, rifleman.transform.position.y);
        Assert.True(Until(() => enemy.Hp < 20, 2));
        Assert.False(rifleman.Walk);
        Assert.False(enemy.Walk);
        Assert.Equal(15, enemy.Hp);
        // The rifleman's bullet is the one with positive x scale; it must cover more than 5 units
        // in 0.2 seconds and be gone 0.4 seconds later.
        var bullet = All<zidan>("Bullet(Clone)").Single(b => b.transform.localScale.x > 0);
        var x = bullet.transform.position.x;
        Run("wait 0.2");
        Assert.True(bullet.transform.position.x > x + 5);
        Run("wait 0.4");
        Assert.True(bullet == null);
        // The second hit must land between 0.9 and 1.1 seconds after the first, which pins the
        // cool-down.
        Run("wait 0.3");
        Assert.Equal(15, enemy.Hp);
        Run("wait 0.2");
        Assert.Equal(10, enemy.Hp);
    }

    [Fact]
    public void ADeadSoldierStopsActingAndLeavesTheFieldASecondLater()
    {
        var game = Battle();
        Run("press Alpha1");
        var rifleman = All<Soldier>("Rifleman(Clone)")[0];
        var y = rifleman.transform.position.y;
        // Two enemies at once must kill the rifleman within four seconds.
        var enemies = new[] { Enemy(0, -12, y), Enemy(0, -12, y) };
        Assert.True(Until(() => rifleman.Die, 4));
        Assert.True(rifleman.Hp <= 0);
        // A dead soldier's cool-down timer stays frozen, and he stays in Soliders[0] for between
        // 0.9 and 1.1 seconds before removal; the enemies then walk again.
        var coolDownTimer = rifleman.coolDownTimer;
        Run("wait 0.9");
        Assert.True(game.Soliders[0][0] != null);
        Assert.Equal(coolDownTimer, rifleman.coolDownTimer);
        Run("wait 0.2");
        Assert.True(game.Soliders[0][0] == null);
        Assert.All(enemies, enemy => Assert.True(enemy.Walk));
    }

    [Fact]
    public void GrenadiersThrowGrenadesThatExplodeOnTheEnemiesAndRefill()
    {
        Battle();
        Run("press Alpha2");
        var grenadier = (Stormtrooper)All<Soldier>("Grenadier(Clone)")[0];
        // With no grenades left, the refill comes between 6.9 and 7.1 seconds later and brings 4.
        grenadier.GrenadeNum = 0;
        Run("wait 6.9");
        Assert.Equal(0, grenadier.GrenadeNum);
        Run("wait 0.2");
        Assert.Equal(4, grenadier.GrenadeNum);
        // Zeroing the grenadier's damage leaves the explosion as the cause of the enemy's drop
        // from 20 to 10 Hp.
        grenadier.damage = 0;
        var enemy = Enemy(0, grenadier.transform.position.x + 4, grenadier.transform.position.y);
        Assert.True(Until(() => All<Grenade>("Grenade(Clone)").Length > 0, 1));
        Assert.Equal(3, grenadier.GrenadeNum);
        Assert.True(Until(() => All<Grenade>("Grenade(Clone)").Length == 0, 1));
        Assert.Single(All<SpriteRenderer>("Boom(Clone)"));
        Assert.Equal(10, enemy.Hp);
        Run("wait 0.4");
        Assert.Empty(All<SpriteRenderer>("Boom(Clone)"));
        // Throws are about 3 seconds apart: the count stays 3 until the timer nears 2.9, and the
        // next grenade follows within 0.2 seconds.
        Assert.True(Until(() => grenadier.CodeTimeGrenadeTimer >= 2.9f, 3));
        Assert.Equal(3, grenadier.GrenadeNum);
        Assert.True(Until(() => grenadier.GrenadeNum == 2, 0.2f));
    }

    [Fact]
    public void FlamethrowersHaltAndSweepFlamesThatBurnTheEnemies()
    {
        // Writing 012 to Data.txt unlocks the third kind, bought with Alpha3.
        Write("PlayerData/Data.txt", "012");
        Battle();
        Run("press Alpha3");
        var flamethrower = (RussianSolider4)All<Soldier>("Flamethrower(Clone)")[0];
        var enemy = Enemy(0, -12, flamethrower.transform.position.y);
        Run("wait 1");
        Assert.False(flamethrower.Walk);
        Assert.True(flamethrower.Attack);
        var flames = All<Fire>("Fire(Clone)");
        // The flames must take more than three angles, all within 65 degrees either side of
        // straight ahead, and at least one must reach more than a unit beyond the flamethrower.
        Assert.True(flames.Select(f => f.radians).Distinct().Count() > 3);
        Assert.All(flames, f => Assert.InRange(f.radians / Mathf.Deg2Rad, -65.01f, 65.01f));
        Assert.Contains(flames, f => f.transform.position.x > flamethrower.transform.position.x + 1);
        Assert.True(enemy.Hp < 20);
        Assert.True(Until(() => enemy == null, 10));
        var x = flamethrower.transform.position.x;
        Run("wait 0.5");
        // Once the enemy is gone, the flamethrower walks east again.
        Assert.True(flamethrower.Walk);
        Assert.True(flamethrower.transform.position.x > x);
    }

    [Fact]
    public void FlamethrowersLookPastTheirOwnSideInReachForTheEnemy()
    {
        Write("PlayerData/Data.txt", "012");
        Battle();
        Run("press Alpha3");
        var flamethrower = (RussianSolider4)All<Soldier>("Flamethrower(Clone)")[0];
        // The shift binds before the OR, so the flamethrower's own layer is added to its enemy
        // mask; it must still pick the enemy, not its own side, as its target.
        flamethrower.EnemyMask = flamethrower.EnemyMask | 1 << flamethrower.gameObject.layer;
        var enemy = Enemy(0, -12, flamethrower.transform.position.y);
        Assert.True(Until(() => flamethrower.Attack, 2));
        Assert.Same(enemy.gameObject, flamethrower.shotEnemy);
    }

    [Fact]
    public void FlamesAndRiflemenHitNoSoldierThatHasLeftTheirReach()
    {
        Battle();
        Run("press Alpha1", "press Alpha1");
        var riflemen = All<Soldier>("Rifleman(Clone)");
        // Both riflemen are pinned at one spot with a still flame, taken from EnemyList[2]'s
        // flamethrower, on them; after the second moves 4 units up, only the first may keep losing
        // Hp.
        foreach (var soldier in riflemen)
        {
            soldier.walkSpeed = 0;
            soldier.transform.position = new Vector3(-16, 0, 0);
        }
        var flame = Object.Instantiate(maker.EnemyList[2].GetComponent<RussianSolider4>().Fire, new Vector3(-16, 0, 0), Quaternion.identity);
        flame.GetComponent<Fire>().FireSpeed = 0;
        Run("wait 0.1");
        riflemen[1].transform.position = new Vector3(-16, 4, 0);
        var hp = riflemen[1].Hp;
        Run("wait 0.1");
        Assert.True(riflemen[0].Hp < hp);
        Assert.Equal(hp, riflemen[1].Hp);
        Object.Destroy(flame);

        // The rifleman counts two enemies in reach, one is carried to x = 5, and once the count is
        // 1 the other is killed and the cool-down shortened; the moved enemy must take no hit.
        var rifleman = riflemen[0];
        rifleman.walkSpeed = 3;
        var near = Enemy(0, -12, 0);
        var gone = Enemy(0, -12, 0);
        Assert.True(Until(() => rifleman.numColliders == 2, 2));
        gone.transform.position = new Vector3(5, 0, 0);
        hp = gone.Hp;
        Assert.True(Until(() => rifleman.numColliders == 1, 0.3f));
        near.Hp = 0;
        rifleman.coolDown = 0.1f;
        Run("wait 0.5");
        Assert.Equal(hp, gone.Hp);
    }

    [Fact]
    public void VehiclesDriveThroughTheTrenchesAndFightAsGrenadiersDo()
    {
        // Writing 012345 to Data.txt unlocks kinds four and five, and 130$ pays for both.
        Write("PlayerData/Data.txt", "012345");
        var game = Battle();
        game.Money = 130;
        Run("press Alpha4", "press Alpha5", "wait 10");
        var car = All<Soldier>("ArmouredCar(Clone)")[0];
        // Vehicles must not halt at trenches: after 10 seconds they still drive, touch none and
        // are past x = -7.
        foreach (var vehicle in new[] { car, All<Soldier>("Tank(Clone)")[0] })
        {
            Assert.True(vehicle.Car);
            Assert.True(vehicle.Walk);
            Assert.Null(vehicle.TouchTrenches);
            Assert.True(vehicle.transform.position.x > -7);
        }
        // An enemy 4 units ahead must make the car stop and throw a grenade.
        Enemy(0, car.transform.position.x + 4, car.transform.position.y);
        Assert.True(Until(() => All<Grenade>("Grenade(Clone)").Length > 0, 1));
        Assert.False(car.Walk);
    }
}
