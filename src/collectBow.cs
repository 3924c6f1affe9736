/*
 * Bow pickup that plays a sound and grants the bow when the player touches it.
 */
using UnityEngine;

public class collectBow : MonoBehaviour
{
    public AudioClip bowGet;
    void OnCollisionEnter(Collision coll){
        if(!coll.gameObject.CompareTag("Player")){
            return;
        }
        Debug.Log("Hit player");
        // PlayClipAtPoint uses its own temporary source, so the sound outlives this destroyed
        // pickup.
        AudioSource.PlayClipAtPoint(bowGet, transform.position);
        GameControl.instance.hasBow = true;
        Destroy(gameObject);
    }
}
