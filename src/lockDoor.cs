/*
 * Locks a trap door when something enters this trigger and unlocks it once the room's enemies are
 * gone.
 */
using UnityEngine;

public class lockDoor : MonoBehaviour
{
    [SerializeField]
    private Sprite lockedDoor;
    [SerializeField]
    private Sprite unlockedDoor;

    void OnTriggerEnter()
    {
        GameObject door = GameObject.FindGameObjectWithTag("trapDoor");
        if(door)
        {
            // Layer 8 while locked and layer 12 once unlocked.
            door.layer = 8;
        }
        door.GetComponent<SpriteRenderer>().sprite = lockedDoor;
    }

    void Update()
    {
        if(GetComponent<enemySpawn>().num_enemies <= 0)
        {
            UnlockDoor();
        }
    }

    public void UnlockDoor() {
        GameObject door = GameObject.FindGameObjectWithTag("trapDoor");
        door.layer = 12;
        door.GetComponent<SpriteRenderer>().sprite = unlockedDoor;
        // Removing only this component stops Update from unlocking again every frame.
        Destroy(this);
    }
}
