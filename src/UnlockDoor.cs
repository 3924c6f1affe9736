/*
 * Spends one key from the inventory to open a locked door the player runs into. A door tagged
 * door_left or door_right changes its own sprite and layer; a 2doors piece also finds its left and
 * right side pieces nearby and updates all three. Without a key nothing changes.
 */
using UnityEngine;

 //script for unlocking door near boss room
public class UnlockDoor : MonoBehaviour
{
    public Inventory inventory;
    public Sprite spr_2door_left;
    public Sprite spr_2door_right;
    public Sprite spr_door_left;
    public Sprite spr_door_right;

    void OnCollisionEnter(Collision coll){
        GameObject hit_door = coll.gameObject;
        // Both sides start as the hit door itself, so if no side piece is found within range the
        // hit door gets that side's layer and sprite.
        GameObject left_door = coll.gameObject;
        GameObject right_door = coll.gameObject;

        if(coll.gameObject.CompareTag("2doors")){
            if(inventory.GetKeys() > 0){
                inventory.removeKey();
                GameObject[] door_sides_left_array = GameObject.FindGameObjectsWithTag("2door_left");
                GameObject[] door_sides_right_array = GameObject.FindGameObjectsWithTag("2door_right");
                Vector3 pos = hit_door.transform.position;
                
                foreach ( GameObject left_door_nb in door_sides_left_array ){
                    // A squared distance of 1.5 means a distance of about 1.22 units; if several
                    // pieces qualify, the last one in the array wins.
                    if((left_door_nb.transform.position-pos).sqrMagnitude <= 1.5){
                        left_door = left_door_nb;
                    }
                }
                
                foreach ( GameObject right_door_nb in door_sides_right_array ){
                    if((right_door_nb.transform.position-pos).sqrMagnitude <= 1.5){
                        right_door = right_door_nb;
                    }
                }

                hit_door.layer = 12;
                left_door.layer = 12;
                right_door.layer = 12;

                left_door.GetComponent<SpriteRenderer>().sprite = spr_2door_left;
                right_door.GetComponent<SpriteRenderer>().sprite = spr_2door_right;
            }
        }else if(coll.gameObject.CompareTag("door_left")){
            if(inventory.GetKeys() > 0){
                inventory.removeKey();
                hit_door.layer = 12;
                hit_door.GetComponent<SpriteRenderer>().sprite = spr_door_left;
            }
        }else if(coll.gameObject.CompareTag("door_right")){
            if(inventory.GetKeys() > 0){
                inventory.removeKey();
                hit_door.layer = 12;
                hit_door.GetComponent<SpriteRenderer>().sprite = spr_door_right;
            }
        }
    }
}
