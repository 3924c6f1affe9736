/*
 * Switches every blade trap found at start on when any collider enters this trigger and off when
 * any leaves.
 */
using UnityEngine;

public class activateTraps : MonoBehaviour
{
    GameObject[] traps;
    // Start is called before the first frame update
    void Start()
    {
        // Traps created after Start are not in this list.
        traps = GameObject.FindGameObjectsWithTag("BladeTrap");
    }

    void OnTriggerEnter(){
        foreach(GameObject trap in traps){
            trap.GetComponent<bladeTrap>().active = true;
        }
    }

    void OnTriggerExit(){
        foreach(GameObject trap in traps){
            trap.GetComponent<bladeTrap>().active = false;
        }
    }
}
