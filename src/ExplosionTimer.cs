/*
 * Destroys its object timer seconds after Start, 0.25 by default, so spawned effect particles
 * remove themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionTimer : MonoBehaviour
{
    public float timer = 0.25f;

    void Start()
    {
        print("Instantiated particle");
        StartCoroutine(explosionTimer());
    }

    IEnumerator explosionTimer() {
        yield return new WaitForSeconds(timer);
        Destroy(gameObject);
    }
}
