/*
 * Makes an enemy throw boomerangs in a fixed facing set in the Inspector and remove them when they
 * come back. Each frame there is a chance to call Attack, which spawns a boomerang one unit ahead
 * and gives it a destination seven units ahead, with the enemy's current position as its origin.
 * Returned boomerangs are destroyed on contact with the enemy, and disabling the enemy destroys
 * the last one it threw.
 */
using UnityEngine;

public class CustomGoriya : MonoBehaviour
{
    [SerializeField] GameObject boomerangPrefab;
    [SerializeField] enum orientations {up, down, left, right};
    [SerializeField] orientations current_orientation;

    /// <summary>
    /// Holds only the most recently spawned boomerang, since each Attack overwrites it.
    /// </summary>
    private GameObject boomerang;

    void Update()
    {
        // Random.Range with integers excludes the upper bound, so only a roll of 9 passes: a
        // one-in-ten chance per frame, which lets several boomerangs be in flight at once.
        if(Random.Range(0, 10) > 8) Attack();
    }

    void OnDisable() {
        Destroy(boomerang);
    }

    void OnCollisionStay(Collision coll)
    {
        // Only boomerangs flagged as having reached their origin are removed; ones still on their
        // outward leg are left alone.
        if (coll.gameObject.GetComponent<enemyBoomerangBehavior>()
        && coll.gameObject.GetComponent<enemyBoomerangBehavior>().reachedOrigin) {
            Destroy(coll.gameObject);
        }
    }

    void Attack() {
        switch(current_orientation) {
            case orientations.up  :     boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity);
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initDestination(new Vector3(transform.position.x, transform.position.y + 7, transform.position.z));
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initOrigin(transform.position);
                                        break;
            case orientations.down:     boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), Quaternion.identity);
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initDestination(new Vector3(transform.position.x, transform.position.y - 7, transform.position.z));
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initOrigin(transform.position);
                                        break;
            case orientations.left :    boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x - 1, transform.position.y, transform.position.z), Quaternion.identity);
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initDestination(new Vector3(transform.position.x - 7, transform.position.y, transform.position.z));
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initOrigin(transform.position);
                                        break;
            case orientations.right:    boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x + 1, transform.position.y, transform.position.z), Quaternion.identity);
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initDestination(new Vector3(transform.position.x + 7, transform.position.y, transform.position.z));
                                        boomerang.GetComponent<hyperBoomerangBehavior>().initOrigin(transform.position);
                                        break;
            default: Debug.Log("Goriya is facing a strange direction"); break;
        }
    }
}
