/*
 * Every test drives the game with the text commands given to Run and the helpers from SceneTest
 * (Enemy, Drop, Die, Kill), then reads the result from the player, HUD texts and fills, live
 * objects and PlayerPrefs. FindObjectsOfType in the stub skips inactive objects, so an empty or
 * single result there means pooled objects were switched off or exactly one is live. Health fills
 * change by 0.1 for each 10 health, and each kill adds 10 to the score.
 */
using System;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;
using ZALVALIX;
using Object = UnityEngine.Object;

// One test a job, through the scene the example builds.
public class JobTests : SceneTest
{
    [Fact]
    public void JoystickMovesAndTurnsThePlayerWithinItsBand()
    {
        Run("move 1 1 50");
        // The diagonal move leaves x at 5, to three decimals, while y is held at exactly 1, so the
        // vertical part stops at the band's edge.
        Assert.Equal(5f, Player.transform.position.x, 3);
        Assert.Equal(1f, Player.transform.position.y);
        // With no input the walking flag goes off again, and one leftward move turns it back on
        // and faces the player left.
        Run("wait 1");
        Assert.False(Player.view.animator.GetBool("Walking"));
        Run("move -1 0 1");
        Assert.True(Player.view.animator.GetBool("Walking"));
        Assert.Equal(PlayerController.MoveDirection.Left, Player.direction);
        Assert.True(Player.GetComponentInChildren<CharacterEvent>().shotPosition.position.x < Player.transform.position.x);
    }

    [Fact]
    public void BackgroundScrollsWhileHeldAndWrapsPiecesBehind()
    {
        Run("move 1 0 50");
        Run("wait 20");
        // The pieces sit 10 apart at -1, 9 and 19; the first in the list is now the one ahead, so
        // it was moved from behind to the front. Rounding hides float drift.
        Assert.Equal(new[] { 19.0, -1.0, 9.0 }, Host.backgrounds.Select(b => Math.Round(b.position.x, 2)));
    }

    [Fact]
    public void GunShotHurtsTheEnemyAndReturnsToThePool()
    {
        var enemy = Enemy(4);
        Run("move 1 0 1");
        Run("gun");
        Assert.Equal("9", Hud.bulletText.text);
        Run("wait 20");
        // A fresh enemy has 100 health (the one behind the sword keeps 100), so a bullet removes
        // 25, and one shot takes the ammo from the starting 10 to 9.
        Assert.Equal(75, enemy.Health);
        Assert.Empty(Object.FindObjectsOfType<PlayerBullet>());
        Assert.False(Player.isAttacking);
    }

    [Fact]
    public void SwordKillsTheEnemyInFrontOnly()
    {
        var front = Enemy(1.2f);
        var behind = Enemy(-1.2f);
        Run("move 1 0 1");
        Run("sword");
        Run("wait 20");
        Assert.False(front.gameObject.activeSelf);
        Assert.Equal(100, behind.Health);
        Assert.Equal("10", Hud.scoreText.text);
        Assert.False(Player.isAttacking);
    }

    [Fact]
    public void SpawnerPlacesSkinnedEnemiesBesideThePlayer()
    {
        spawner.gameObject.SetActive(true);
        Run("wait 1");
        var enemy = Object.FindObjectsOfType<EnemyController>().Single();
        // The spawn is 10 units to one side of the player, to one decimal, inside the player's
        // band, wearing the first configured skin; 152 more waits bring a second one.
        Assert.Equal(10f, Math.Abs(enemy.transform.position.x - Player.transform.position.x), 1);
        Assert.InRange(enemy.transform.position.y, Player.min, Player.max);
        Assert.Same(GameConfig.instance.game.skins[0].head, enemy.GetComponent<EnemySkin>().head.sprite);
        Run("wait 152");
        Assert.Equal(2, Enemies);
    }

    [Fact]
    public void EnemyInRangeHitsThePlayerAndAttacksAgain()
    {
        var enemy = Enemy(1.4f);
        Run("wait 5");
        Assert.True(enemy.isAttacking);
        Run("wait 30");
        // One hit takes 0.1 off the fill, and the enemy attacks again for another 0.1.
        Assert.Equal(0.9f, Player.view.healthFill.fillAmount);
        Run("wait 50");
        Assert.Equal(0.8f, Player.view.healthFill.fillAmount);
    }

    [Fact]
    public void EnemyLosesHealthAndDiesWithDrops()
    {
        // Rates of 100 make all three drops appear, so each lookup below expects exactly one.
        GameConfig.instance.game.heartSpawnRate = GameConfig.instance.game.coinSpawnRate = GameConfig.instance.game.bulletSpawnRate = 100;
        var enemy = Enemy(5);
        var head = enemy.GetComponentInChildren<EnemyBodyPath>();
        head.TakeDame(40);
        Assert.Equal(0.4f, enemy.healthBar.material.GetFloat("_InverseHorizontal"));
        Run("wait 2");
        Assert.NotEqual(Color.white, enemy.GetComponent<EnemySkin>().body.color);
        head.TakeDame(40);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal("10", Hud.scoreText.text);
        var at = enemy.transform.position;
        // The drops stack at the death point: heart level with it, ammo one unit up, coin two up.
        Assert.Equal(at.y, Object.FindObjectsOfType<Heart>().Single().transform.position.y);
        Assert.Equal(at.y + 2, Object.FindObjectsOfType<Coin>().Single().transform.position.y);
        Assert.Equal(at.y + 1, Object.FindObjectsOfType<BulletItem>().Single().transform.position.y);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name.StartsWith("CFX2_EnemyDeathGhost"));
    }

    [Fact]
    public void PickupsGiveHealthCoinsAndAmmo()
    {
        Player.Health = 50;
        Drop(PoolList.Heart);
        Drop(PoolList.Coin);
        Drop(PoolList.Bullet_Item);
        Run("wait 1");
        // From health 50 the heart gives fill 0.7, the coin 5 both shown and saved under Coin, and
        // the ammo pickup 5 on top of the starting 10.
        Assert.Equal(0.7f, Player.view.healthFill.fillAmount);
        Assert.Equal("5", Hud.coinText.text);
        Assert.Equal(5, UnityEngine.PlayerPrefs.GetInt("Coin"));
        Assert.Equal("15", Hud.bulletText.text);
    }

    [Fact]
    public void PlayerDeathStopsTimeShowsAnAdThenGameOver()
    {
        var output = new StringWriter();
        // Console is captured so the ad message can be found in what was written.
        Console.SetOut(output);
        Enemy(1.4f);
        Player.Health = 10;
        Run("wait 30");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Player.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name.StartsWith("CFX2_EnemyDeathGhost"));
        Assert.Contains("[ad] interstitial shown", output.ToString());
        // Time scale is 0, yet the canvas still shows 50 waits later, so that delay cannot run on
        // scaled time; paid revive is off because 0 coins is below the cost of 20.
        Assert.False(Hud.gOCanvas.activeSelf);
        Run("wait 50");
        Assert.True(Hud.gOCanvas.activeSelf);
        Assert.True(Hud.freeReviveBtn.interactable);
        Assert.False(Hud.costReviveBtn.interactable);
    }

    [Fact]
    public void FreeReviveHurtsEveryEnemyAndRestoresThePlayer()
    {
        Die();
        var tough = Enemy(-6, 150);
        Run("revive");
        Assert.Equal(1, Enemies);
        // Revive takes 100 from each enemy: the one given 150 ends at 50 and is the only one left.
        Assert.Equal(50, tough.Health);
        Assert.True(Player.gameObject.activeSelf);
        Assert.Equal(1f, Player.view.healthFill.fillAmount);
        Assert.Equal("10", Hud.bulletText.text);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hud.gameCavas.activeSelf);
        Assert.False(Hud.gOCanvas.activeSelf);
    }

    [Fact]
    public void PaidReviveCostsCoins()
    {
        // 25 coins less the revive cost of 20 leaves 5.
        UnityEngine.PlayerPrefs.SetInt("Coin", 25);
        Die();
        Run("revivecost");
        Assert.Equal("5", Hud.coinText.text);
        Assert.True(Player.gameObject.activeSelf);
        Assert.False(Hud.gOCanvas.activeSelf);
    }

    [Fact]
    public void RetryStartsANewGameKeepingCoinsAndBestScore()
    {
        Kill(Enemy(5));
        Kill(Enemy(5));
        Player.coin = 7;
        Die();
        var old = Player;
        Run("retry");
        // Object's bool conversion is false once an object is destroyed, so the old player is
        // gone.
        Assert.False(old);
        Assert.True(Player.gameObject.activeSelf);
        Assert.False(Hud.gOCanvas.activeSelf);
        Assert.Equal("0", Hud.scoreText.text);
        Assert.Equal("7", Hud.coinText.text);
        Kill(Enemy(5));
        // A new kill scores only 10, so the best stays at the earlier 20, and coins set to 7
        // survive the retry.
        Assert.Equal("BEST SCORE: 20", Hud.bestScoreText.text);
    }

    [Fact]
    public void HudShowsScoreBestScoreCoinsBulletsAndReviveCost()
    {
        Assert.Equal("20", Hud.reviveCostText.text);
        Assert.Equal("0", Hud.coinText.text);
        Assert.Equal("10", Hud.bulletText.text);
        Kill(Enemy(5));
        Assert.Equal("10", Hud.scoreText.text);
        Assert.Equal("SCORE: 10", Hud.gOScoreText.text);
        Assert.Equal("BEST SCORE: 10", Hud.bestScoreText.text);
        Assert.Equal(10, UnityEngine.PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void PauseStopsEnemiesAndSpawnerUntilResume()
    {
        spawner.gameObject.SetActive(true);
        Run("wait 10");
        var enemy = Object.FindObjectsOfType<EnemyController>().Single();
        Run("pause");
        // x is read after pause and must not change through 200 waits, with no new spawn; it
        // changes again once resume has run.
        var x = enemy.transform.position.x;
        Run("wait 200");
        Assert.Equal(x, enemy.transform.position.x);
        Assert.Equal(1, Enemies);
        Run("resume");
        Assert.NotEqual(x, enemy.transform.position.x);
    }

    [Fact]
    public void IsSameOrSubclassOfMatchesTheTypeAndItsSubclasses()
    {
        Assert.True(Player.IsSameOrSubclassOf<PlayerController>());
        Assert.True(Player.IsSameOrSubclassOf<Singleton<PlayerController>>());
        Assert.False(Player.IsSameOrSubclassOf<EnemyController>());
        // It must return false on a null Component instead of throwing, which works because it is
        // an extension method.
        Assert.False(((Component)null).IsSameOrSubclassOf<PlayerController>());
    }
}
