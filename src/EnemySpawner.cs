/*
 * Spawns a pooled enemy at once and then again after each interval, while Update shortens the
 * interval between startSpawnRate and minSpawnRate. Each enemy appears spawnRange to the left or
 * right of the player, at a random height within the player's min to max band.
 */
using ZALVALIX;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public float spawnRange;
    public float startSpawnRate;
    public float minSpawnRate;
    public float spawnRateReduceSpeed;
    float spawnRate;

    private IEnumerator Start()
    {
        spawnRate = startSpawnRate;
        // Each wait uses spawnRate as it stands when the wait begins, so later reductions affect
        // the next interval.
        while (true)
        {
            Spawn();
            //Wait some seconds
            yield return new WaitForSeconds(spawnRate);
        }
    }

    private void Update()
    {
        // Passed through EaFloat.clamp with minSpawnRate and startSpawnRate as bounds; with a
        // reduce speed of 0.1, the interval drops by 0.1 s for each second of play.
        spawnRate = EaFloat.clamp(spawnRate - spawnRateReduceSpeed * Time.deltaTime, minSpawnRate, startSpawnRate);
    }

    public void Spawn()
    {
        //Spawn Enemy
        var enemy = Pool.GetPool<EnemyController>(PoolList.Enemy, true);
        //Get Position
        Vector2 position = UnityEngine.Random.insideUnitCircle * spawnRange;
        var side = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
        enemy.transform.position = new Vector3(PlayerController.instance.transform.position.x + spawnRange * side,
            UnityEngine.Random.Range(PlayerController.instance.min, PlayerController.instance.max));

        // Clears any attack flag left from the enemy's last life, so UpdateStateMachine puts it in
        // FindPlayer.
        enemy.CompleteAttack();
        enemy.UpdateStateMachine();
    }
}
