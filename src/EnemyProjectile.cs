/*
 * Destroys an enemy projectile on contact with anything except a Sword-tagged object, and on a
 * trigger contact first damages the player unless god mode is on.
 */
using UnityEngine;


// trigger detecting projectiles
public class EnemyProjectile: MonoBehaviour
{
    public float damage = 1;

    void OnTriggerEnter(Collider other)
    {
        print("Trigger enter!");
        Debug.Log(other.gameObject.tag);

        // ignoring all enemy collisions
        if (other.gameObject.CompareTag("Enemy"))
            return;

        // Enemy-tagged objects return early above, so these projectiles pass through enemies.
        if (other.gameObject.CompareTag("Player") && !GameControl.instance.godMode)
            other.gameObject.GetComponent<HasHealth>().loseHealth(damage);

        if (!other.gameObject.CompareTag("Sword")) {
            print("Destroying object");
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        print("Collision enter!");
        if (!collision.gameObject.CompareTag("Sword")) {
            Destroy(gameObject);
        }

        print("Collided with " + collision.GetType() + "\n");
    }
}
