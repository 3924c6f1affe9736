using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// A notable benefit of storing the entire state machine logic here is that if the player runs into this object, it immediately executes the coroutines dictated by the direction in which the player is pushing.
// it's absolutely possible to put state machines outside of coroutines, but with the usage of a coroutine execution of a function is immediate if not deferred based on some other action / time yield

/* IMPLEMENTATION BEGIN
    ability to move a block in 4 cardinal directions
    after that, notify the player that they can do so if they run up against the block
IMPLEMENTATION COMPLETE
    script moves the block 1 tile in the out the pushing direction
    play sound effect on rock that notifies the player we are moving the block
    finally, unlock the door to the next room
*/

public class CanPush : MonoBehaviour
{
    enum pushDirection{left, right, up, down};
    private bool pushable = true; // act as a safeguard to prevent double push actuation
    
    public AudioClip pushSound; // notification that block has begun moving
    public Sprite unlockedDoor;

    /// <summary>
    /// Position recorded at Start. A push always moves exactly one unit from here, and a room reset
    /// returns the block to it.
    /// </summary>
    private Vector3 initial_position;
    void Start()
    {
        initial_position = transform.position;
        // Subscribes to room resets. OnDestroy unsubscribes, so the delegate never calls a
        // destroyed block.
        GameControl.instance.resetter += onRoomExit;
    }

    void OnDestroy() {
        GameControl.instance.resetter -= onRoomExit;
    }

    /// <summary>
    /// Runs every physics step while touching, so pushable is what limits this to one push.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (pushable == true && collision.gameObject.CompareTag("Player"))
        {
            GameObject player = collision.gameObject;
            Vector2 input = player.GetComponent<ArrowKeyMovement>().GetInput();
            // A push counts only when the input points from the player toward the block, e.g.
            // pressing up while standing below it. Checks run in the order up, left, right, down,
            // and the first match wins.
            if (input.y > 0 && player.transform.position.y < transform.position.y)
            {
                Debug.Log("Moving up\n");
                StartCoroutine(moveBlock(pushDirection.up));
            }
            else if (input.x < 0 && player.transform.position.x > transform.position.x)
            {
                Debug.Log("Moving left\n");
                StartCoroutine(moveBlock(pushDirection.left));
            }
            else if (input.x > 0 && player.transform.position.x < transform.position.x)
            {
                Debug.Log("Moving right\n");
                StartCoroutine(moveBlock(pushDirection.right));
            }
            else if (input.y < 0 && player.transform.position.y > transform.position.y)
            {
                Debug.Log("Moving down\n");
                StartCoroutine(moveBlock(pushDirection.down));
            }   
        }
    }

    /// <summary>
    /// Slides the block one unit over 1.5 s. pushable stays false until onRoomExit, so each room
    /// visit allows one push.
    /// </summary>
    IEnumerator moveBlock(pushDirection dirChoice)
    {
        // guarantee single actuation
        pushable = false;

        // INTIIALIZING POINTS AND TIME FOR DEST
        float x = initial_position.x;
        float y = initial_position.y;
        float z = initial_position.z;
        Vector3 final_position;
        if (dirChoice == pushDirection.up) {
            final_position = new Vector3(x, y + 1, z);
        }
        else if (dirChoice == pushDirection.left) {
            final_position = new Vector3(x - 1, y, z);
        }
        else if (dirChoice == pushDirection.right) {
            final_position = new Vector3(x + 1, y, z);
        }
        else {
            final_position = new Vector3(x, y - 1, z);
        }

        // Moving block for a specified duration
        yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform, initial_position, final_position, 1.5f));
        
        // Requires an object tagged "blockDoor". Once the slide ends, its sprite and layer are
        // both changed.
        AudioSource.PlayClipAtPoint(pushSound, final_position, 1);
        GameObject door = GameObject.FindGameObjectWithTag("blockDoor");
        door.GetComponent<SpriteRenderer>().sprite = unlockedDoor;
        door.layer = 12;
    }

    /// <summary>
    /// Room reset: the block snaps back and can be pushed again. The door is left as it is.
    /// </summary>
    void onRoomExit() {
        transform.position = initial_position;
        pushable = true;
    }
}
