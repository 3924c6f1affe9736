/*
 * Teleports the player and the main camera to fixed coordinates when the player enters this
 * trigger.
 */
using UnityEngine;

public class toBowRoom : MonoBehaviour
{
    void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player"))
        {
            other.transform.position = new Vector3(-20.5f, 52, 0);
            Camera.main.transform.position = new Vector3(-16, 49.5f, -10);
        }
    }
}
