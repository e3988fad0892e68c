/*
 * Body part that scales incoming damage by dameRate and subtracts the rounded result from its
 * enemy's health.
 */
using UnityEngine;

public class EnemyBodyPath : MonoBehaviour, IDamageable
{
    public float dameRate;
    public EnemyController enemyController;

    public float DameRate()
    {
        return dameRate;
    }

    public void TakeDame(int dmg)
    {
        enemyController.Health -= Mathf.RoundToInt(dmg * dameRate);
    }
}
