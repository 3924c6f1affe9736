/*
 * Boomerang pickup that spins in place and grants the boomerang on touching the player.
 */
using UnityEngine;

public class collectBoomerang : MonoBehaviour
{
    void Update(){
        transform.Rotate(0, 0, 30);
    }

    void OnCollisionEnter(Collision coll){
        if(coll.gameObject.CompareTag("Player")){
            Debug.Log("Hit player");
            GameControl.instance.hasBoomerang = true;
            Destroy(gameObject);
        }
    }
}
