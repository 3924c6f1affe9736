/*
 * Exposes an enemy's attack damage, 1 by default, through getDamage.
 */
using UnityEngine;

public class EnemyStats : MonoBehaviour
{
    public float attackDamage = 1;

    public float getDamage()
    {
        return attackDamage;
    }
}
