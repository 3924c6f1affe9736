using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// explodes a bomb after calling the start coroutine
public class Explode : MonoBehaviour
{
    public GameObject dustCloud;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(explode());
    }

    /// <summary>
    /// After a 1.5 s fuse, seven dust clouds spawn: one at the centre, two 1 unit left and right,
    /// and four at ±0.5 x and ±1 y.
    /// </summary>
    IEnumerator explode()
    {
        // the length of the bomb explosion
        yield return new WaitForSeconds(1.5f);

        // explode in a circular fashion after this initial time period
        Instantiate(dustCloud, new Vector3(transform.position.x, transform.position.y, transform.position.z),
                    Quaternion.identity);
        Instantiate(dustCloud, new Vector3(transform.position.x-1, transform.position.y, transform.position.z),
                    Quaternion.identity);
        Instantiate(dustCloud, new Vector3(transform.position.x+1, transform.position.y, transform.position.z),
                    Quaternion.identity);
        Instantiate(dustCloud, new Vector3(transform.position.x-0.5f, transform.position.y+1, transform.position.z),
                    Quaternion.identity);
        Instantiate(dustCloud, new Vector3(transform.position.x+0.5f, transform.position.y+1, transform.position.z),
                    Quaternion.identity);
        Instantiate(dustCloud, new Vector3(transform.position.x-0.5f, transform.position.y-1, transform.position.z),
                    Quaternion.identity);
        Instantiate(dustCloud, new Vector3(transform.position.x+0.5f, transform.position.y-1, transform.position.z),
                    Quaternion.identity);

        // Damage enemies in the prescribed blast radius
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // The log runs for every tagged enemy, whether in range or not. Only those within 1.5
        // units of the bomb lose 4 health.
        foreach (GameObject enemy in enemies) {
            Debug.Log("Found an enemy within blast radius");

            if (Vector3.Distance(transform.position, enemy.transform.position) <= 1.5) {
                enemy.GetComponent<HasHealth>().loseHealth(4f);
            }
        }
        // reset the capability of spawning bombs
        GameControl.instance.bombSpawned = false;

        // bombSpawned is cleared before the bomb is removed, so the next bomb can be placed.
        Destroy(gameObject);
    }
}
