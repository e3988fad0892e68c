/*
 * Each test pins one edge of a rule with the same commands and helpers as the job tests and checks
 * a single number or state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZALVALIX;
using Object = UnityEngine.Object;

// The rules the jobs rest on.
public class RuleTests : SceneTest
{
    [Fact]
    public void AttackWaitsForTheCooldown()
    {
        Run("gun");
        // The sword and the second gun come during the first shot's cooldown, so one bullet is
        // spent; after 25 waits a shot fires again.
        Run("sword");
        Run("gun");
        Assert.Equal("9", Hud.bulletText.text);
        Run("wait 25");
        Run("gun");
        Assert.Equal("8", Hud.bulletText.text);
    }

    [Fact]
    public void HeartHealsNoHigherThanStartHealth()
    {
        Player.Health = 90;
        // 90 plus a heart would pass 100, but the fill stops at 1.
        Drop(PoolList.Heart);
        Run("wait 1");
        Assert.Equal(1f, Player.view.healthFill.fillAmount);
    }

    [Fact]
    public void DamageRateRoundsHalvesToEven()
    {
        var enemy = Enemy(5);
        // A scaled damage on a half, 3.5 or 4.5, rounds to the even 4 under ToEven, leaving 96.
        enemy.GetComponentInChildren<EnemyBodyPath>().TakeDame(3);
        Assert.Equal(96, enemy.Health);
    }

    [Fact]
    public void EnemyHitMissesAPlayerWhoLeftItsRange()
    {
        Enemy(1.4f);
        Run("wait 5");
        Run("move -1 0 40");
        Assert.Equal(1f, Player.view.healthFill.fillAmount);
    }

    [Fact]
    public void KnockbackEasesToZeroInASecond()
    {
        // Health 1000 keeps the enemy alive so its knockback can be watched falling to exactly 0.
        var enemy = Enemy(1.2f, 1000);
        Run("move 1 0 1");
        Run("sword");
        Run("wait 8");
        Assert.InRange(enemy.body.velocity.x, 7f, 8f);
        Run("wait 25");
        Assert.InRange(enemy.body.velocity.x, 1f, 6f);
        Run("wait 30");
        Assert.Equal(0f, enemy.body.velocity.x);
    }

    [Fact]
    public void SpawnIntervalNeverFallsBelowTheMinimum()
    {
        // A huge reduce speed would shrink the interval to nothing; only 4 enemies after 256 waits
        // shows the floor holds.
        spawner.spawnRateReduceSpeed = 1000;
        spawner.gameObject.SetActive(true);
        Run("wait 256");
        Assert.Equal(4, Enemies);
    }

    [Fact]
    public void BulletOutOfViewIsDisabledAndReused()
    {
        Run("gun");
        Run("wait 10");
        var bullet = Object.FindObjectsOfType<PlayerBullet>().Single();
        Run("wait 50");
        Assert.False(bullet.gameObject.activeSelf);
        Run("gun");
        Run("wait 10");
        Assert.Same(bullet, Object.FindObjectsOfType<PlayerBullet>().Single());
    }

    [Fact]
    public void PaidReviveIsOffWithTooFewCoins()
    {
        UnityEngine.PlayerPrefs.SetInt("Coin", 19);
        Die();
        // 19 coins is one short of 20: the button is off and the coins stay 19.
        Assert.False(Hud.costReviveBtn.interactable);
        Run("revivecost");
        Assert.False(Player.gameObject.activeSelf);
        Assert.Equal(19, UnityEngine.PlayerPrefs.GetInt("Coin"));
    }
}
