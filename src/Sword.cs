/*
 * Deals sword damage to Enemy-tagged colliders entered while the player's animator Attack bool is
 * set. The blood effect goes at bloodPos even when the collider has no IDamageable.
 */
using ZALVALIX;
using UnityEngine;

public class Sword : MonoBehaviour
{
    public int damage;
    public PlayerController controller;
    public Transform bloodPos;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only entry is checked, so an enemy already inside the trigger when an attack starts is
        // not hit.
        if (collision.CompareTag("Enemy") && controller.isAttacking)
        {

            var damageable = collision.GetComponent<IDamageable>();
            var bloodEffect = Pool.GetPool<Transform>(PoolList.CFXM2_BloodHeavy, true);
            bloodEffect.transform.position = bloodPos.position;
            if (damageable != null)
            {
                damageable.TakeDame(damage);
            }
        }
    }
}
