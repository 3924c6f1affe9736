/*
 * Drives a boss that glides back and forth and fires spreads of three fireballs while looping an
 * attack sound. Start records the spawn position and launches two independent endless coroutines:
 * Glide shuttles between that position and a point 2 units to its left, pausing 1 second at each
 * end, while LaunchAttack spawns a volley every 3 seconds. Both run until the object is destroyed,
 * and OnDestroy stops the looped audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AquaAttack : MonoBehaviour
{
    /// <summary>
    /// Passed to MoveObjectOverTime as the duration in seconds of each leg of the glide, not as a
    /// speed.
    /// </summary>
    public float glideSpeed = 2.5f;
    public float fireballSpeed = 2f;
    public GameObject fireballPrefab;
    public AudioClip attackSound;
    private Vector3 initialPosition;
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        initialPosition = transform.position;
        StartCoroutine(Glide());
        StartCoroutine(LaunchAttack());
        // Code for looping sound taken from https://discussions.unity.com/t/loop-ambient-sound-from-a-point/843179
        audioSource = GetComponent<AudioSource>();
        // Needs an AudioSource on the same object; the clip loops until OnDestroy stops it.
        audioSource.clip = attackSound;
        audioSource.loop = true;
        audioSource.Play();
    }
    void OnDestroy() {
        if (audioSource != null) {
            audioSource.Stop();
        }
    }
    IEnumerator Glide() {
        // The final position is left, which AquaMentus glides to
        Vector3 finalPosition = initialPosition;
        finalPosition.x -= 2;
        while (true) {
            yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform,
            initialPosition,
            finalPosition,
            glideSpeed));
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform,
            finalPosition,
            initialPosition,
            glideSpeed));
            yield return new WaitForSeconds(1);
        }
    }
    IEnumerator LaunchAttack() {
        while (true) {
            print("Attacking\n");
            // Spawns 3 fireballs
            GameObject upperAttack = Instantiate(fireballPrefab, transform);
            GameObject midAttack = Instantiate(fireballPrefab, transform);
            GameObject lowAttack = Instantiate(fireballPrefab, transform);
            // Initializes the fireball velocity
            upperAttack.GetComponent<Rigidbody>().velocity = new Vector3(-1f, 0, 0) * fireballSpeed;
            // The diagonal directions have length about 1.41 before scaling, so with fireballSpeed
            // 2 these fireballs move at about 2.83 units per second against 2 for the straight
            // one.
            midAttack.GetComponent<Rigidbody>().velocity = new Vector3(-1f, 1f, 0) * fireballSpeed;
            lowAttack.GetComponent<Rigidbody>().velocity = new Vector3(-1f, -1f, 0) * fireballSpeed;
            yield return new WaitForSeconds(3);
        }
    }
}
