/*
 * Once this room's enemies are all gone, it makes pushable blocks within 1.5 units movable by
 * adding a CanPush configured with this room's sound and sprite.
 */
using UnityEngine;

public class unlockPushableBlock : MonoBehaviour
{
    [SerializeField]
    private AudioClip pushSound;
    [SerializeField]
    private Sprite unlockedDoor;

    void Update()
    {
        if(GetComponent<enemySpawn>().num_enemies <= 0)
        {
            foreach(GameObject block in GameObject.FindGameObjectsWithTag("pushable"))
            {
                // The existing-component check stops a second CanPush being added on later frames.
                if (Vector3.Distance(transform.position, block.transform.position) <= 1.5f && !block.GetComponent<CanPush>())
                {
                    block.AddComponent<CanPush>();
                    block.GetComponent<CanPush>().pushSound = pushSound;
                    block.GetComponent<CanPush>().unlockedDoor = unlockedDoor;
                }
            }
        }
    }
}
