/*
 * Handles pickups the player touches: on a trigger contact it matches the other object's tag, adds
 * to Inventory or HasHealth, destroys the pickup and plays a sound. Both components are looked up
 * once in Start, and missing ones only produce a warning.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Collector : MonoBehaviour
{
    public AudioClip rupeeCollectionSound;

    public AudioClip keyCollectSound;

    public AudioClip bombCollectSound;

    Inventory inventory;

    HasHealth health;
    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<Inventory>();
        if (inventory == null)
            Debug.LogWarning("WARNING: Gameobject with a collector has no inventory to store things in!");

        health = GetComponent<HasHealth>();
        if (health == null)
            Debug.LogWarning("WARNING: Gameobject has no health!");
    }

    /// <summary>
    /// Objects whose tag matches none of the branches are ignored.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        GameObject collidedObject = coll.gameObject;
        // Each pickup sound is played at the main camera's position rather than at the pickup.
        if (collidedObject.CompareTag("rupee")) {
            if (inventory != null)
                inventory.addRupee(1);
            Destroy(collidedObject);

            AudioSource.PlayClipAtPoint(rupeeCollectionSound, Camera.main.transform.position);
        }
        else if (collidedObject.CompareTag("5rupee")) {
            // A 5rupee pickup adds five rupees and, unlike the other tags, plays no sound.
            if (inventory != null)
                inventory.addRupee(5);
            Destroy(collidedObject);
        }
        else if (collidedObject.CompareTag("key")) {
            if (inventory != null)
                inventory.addKey();
            Destroy(collidedObject);

            AudioSource.PlayClipAtPoint(keyCollectSound, Camera.main.transform.position);
        }
        else if (collidedObject.CompareTag("4bomb")) {
            // The 4bomb tag adds four bombs in a single pickup.
            if (inventory != null)
                inventory.addBomb(4);
            Destroy(collidedObject);

            AudioSource.PlayClipAtPoint(bombCollectSound, Camera.main.transform.position);
        }
        else if (collidedObject.CompareTag("restore_heart")) {
            health.gainHealth();
            Destroy(collidedObject);

            AudioSource.PlayClipAtPoint(rupeeCollectionSound, Camera.main.transform.position);
        }
    }
}
