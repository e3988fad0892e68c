/*
 * Relays calls to the linked EnemyController. One ends the attack and resets its state; the other
 * damages the player if the player is in range.
 */
using UnityEngine;

public class EnemyEvent : MonoBehaviour
{
    public EnemyController controller;

    public void EquiptWeapon()
    {

    }

    public void UnEquipWeapon()
    {

    }

    public void AttackComplete()
    {
        // CompleteAttack must come first, because UpdateStateMachine reads the isAttacking flag
        // that it clears.
        controller.CompleteAttack();
        controller.UpdateStateMachine();
    }

    public void DOApplyDame()
    {
        var distance = Vector3.Distance(PlayerController.instance.transform.position,controller.transform.position);
        // Damage lands only if the player is within attackRange when this runs, not when the
        // attack began.
        if (distance <= controller.model.attackRange)
        {
            PlayerController.instance.Health -= controller.model.damage;
        }
    }
}
