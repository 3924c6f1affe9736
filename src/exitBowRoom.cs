/*
 * Teleports the player and the main camera to fixed coordinates when the player enters this
 * trigger.
 */
using UnityEngine;

public class exitBowRoom : MonoBehaviour
{
    void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player"))
        {
            other.transform.position = new Vector3(-17.5f, 60, 0);
            Camera.main.transform.position = new Vector3(-16, 60.5f, -10);
        }
    }
}
