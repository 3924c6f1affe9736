/*
 * Scrolls the camera one room over in a given direction while the player is frozen, then tells the
 * game controller to reset room objects. The caller must run TransitionCamera as a coroutine, and
 * control and animation come back only after the 2.5-second pan finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


// moves the camera from one room to the next
public class CameraController : MonoBehaviour
{
    public GameObject player;
    void Start() { }

    public IEnumerator TransitionCamera(string direction) {
        Vector3 initial_position = transform.position;
        print("Transitioning camera\n");
        
        Vector3 final_position;

        float x = initial_position.x;
        float y = initial_position.y;
        float z = initial_position.z;

        ArrowKeyMovement movement = player.gameObject.GetComponent<ArrowKeyMovement>();
        movement.DisableControl();
        Debug.Log("Control disabled");

        Rigidbody player_rb = player.gameObject.GetComponent<Rigidbody>();

        // Rooms are 16 units wide and 11 tall, and the player is nudged 1 unit along the same axis
        // so they end up inside the new room. Any direction other than Left, Right or Up is
        // treated as Down.
        if (direction == "Left") {
            final_position = new Vector3(x - 16, y, z);
            player_rb.transform.position += new Vector3(-1, 0, 0);
        }
        else if (direction == "Right") {
            final_position = new Vector3(x + 16, y, z);
            player_rb.transform.position += new Vector3(1, 0, 0);
        }
        else if (direction == "Up") {
            final_position = new Vector3(x, y + 11, z);
            player_rb.transform.position += new Vector3(0, 1, 0);
        }
        else {
            final_position = new Vector3(x, y - 11, z);
            player_rb.transform.position += new Vector3(0, -1, 0);
        }

        player.gameObject.GetComponent<Animator>().speed = 0;
        yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform, initial_position, final_position, 2.5f));

        movement.EnableControl();
        Debug.Log("Control enabled");
        player.gameObject.GetComponent<Animator>().speed = 1;

        // reset all enemies and objects
        GameControl.instance.objectReset();
    }
}
