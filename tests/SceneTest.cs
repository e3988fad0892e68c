/*
 * Base class for xUnit scene tests. Its constructor resets the saved ints, the cached GameConfig
 * and the random seed, then rebuilds scene 0 through the host. Its helpers read the player, the
 * HUD and the live enemy count, take enemies and drops from the pool, and drive frames with host
 * commands. Tests run one at a time because the scene, the prefs file and the singletons are
 * static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALVALIX;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene 0 afresh, with new saved prefs and settings, the spawner
// off, and half a second run so the attack cooldown has passed.
public abstract class SceneTest
{
    protected readonly EnemySpawner spawner;

    protected SceneTest()
    {
        UnityEngine.PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "PlayerPrefs.test.txt");
        File.Delete(UnityEngine.PlayerPrefs.file);
        // Clearing the cached settings makes the next GameConfig.instance reload from the JSON
        // file, so settings a test changed don't carry into the next test.
        typeof(ScriptableSingleton<GameConfig>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(1);
        SceneManager.scenes = new List<Action> { Host.Build };
        SceneManager.LoadScene(0);
        spawner = Object.FindObjectsOfType<EnemySpawner>().Single();
        spawner.gameObject.SetActive(false);
        Run("wait 25");
    }

    protected static PlayerController Player
    {
        get { return PlayerController.instance; }
    }

    protected static UI Hud
    {
        get { return UI.instance; }
    }

    protected static int Enemies
    {
        get { return Object.FindObjectsOfType<EnemyController>().Length; }
    }

    protected static void Run(string command)
    {
        Host.Run(command);
    }

    protected static EnemyController Enemy(float x, int health = 100)
    {
        Pool.instance.prefabs.Find(p => p.name == "Enemy").GetComponent<EnemyController>().model.startHealth = health;
        var enemy = Pool.GetPool<EnemyController>(PoolList.Enemy);
        enemy.transform.position = new Vector3(x, 0);
        return enemy;
    }

    protected static Transform Drop(PoolList key)
    {
        var drop = Pool.GetPool<Transform>(key);
        drop.position = Player.transform.position;
        return drop;
    }

    // An enemy beside the player deals the last hit; the game-over screen opens a second later.
    protected static void Die()
    {
        Enemy(1.4f);
        Player.Health = 10;
        Run("wait 80");
    }

    protected static void Kill(EnemyController enemy)
    {
        // Hits the body path with the enemy's whole current health, so a single hit brings it to
        // zero.
        enemy.GetComponentInChildren<EnemyBodyPath>().TakeDame(enemy.Health);
    }
}
