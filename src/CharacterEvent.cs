/*
 * Public hooks that drive the player's weapons. They switch between the gun and sword objects,
 * fire a pooled bullet using the controller's and shotPosition's positions, report a finished
 * attack back to the controller, and deal sword hits to nearby enemies. The gun is equipped on
 * Start.
 */
using System.Linq;
using ZALVALIX;
using UnityEngine;

public class CharacterEvent : MonoBehaviour
{
    public PlayerController controller;
    public Transform shotPosition;
    public GameObject gun;
    public GameObject sword;

    private void Start()
    {
        EquipGun();
    }

    public void OnAttackingComplete()
    {
        controller.CompleteAttack();
    }

    public void Shot()
    {
        PlayerBullet bullet = Pool.GetPool<PlayerBullet>(PoolList.Bullet);
        bullet.Shot(controller.transform.position, shotPosition.position);
    }

    public void EquiptSword()
    {
        gun.SetActive(false);
        sword.SetActive(true);
    }

    public void SwordAttack()
    {
        // Scans the scene for every EnemyController on each sword attack.
        var listEnemy = FindObjectsOfType<EnemyController>().ToList();
        // Any facing other than Left counts as Right, so the switch below always filters to one
        // side of the player.
        var direction = PlayerController.instance.direction == PlayerController.MoveDirection.Left
            ? PlayerController.MoveDirection.Left
            : PlayerController.MoveDirection.Right;
        var knockForce = direction == PlayerController.MoveDirection.Left ? Vector3.left : Vector3.right;

        switch (direction)
        {
            case PlayerController.MoveDirection.Left:
                listEnemy = listEnemy.Where(e => e.transform.position.x < PlayerController.instance.transform.position.x).ToList();
                break;
            case PlayerController.MoveDirection.Right:
                listEnemy = listEnemy.Where(e => e.transform.position.x > PlayerController.instance.transform.position.x).ToList();
                break;
        }

        if (listEnemy.Count > 0)
        {
            // Only enemies on the facing side and closer than their own attackRange are hit. Each
            // one has its velocity replaced by the configured knock force and loses 50 health.
            listEnemy.Where(e => Vector3.Distance(PlayerController.instance.transform.position, e.transform.position) < e.model.attackRange)
                .ToList()
                .ForEach(ec =>
                {
                    ec.body.velocity = knockForce * ScriptableSingleton<GameConfig>.instance.game.knockForce;
                    ec.Health -= 50;
                });
        }
    }

    public void EquipGun()
    {
        gun.SetActive(true);
        sword.SetActive(false);
    }
}
