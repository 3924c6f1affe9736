/*
 * Unlocks a nearby block door once every button tile near this object is pressed. Start finds the
 * door, and Update recounts the buttons each frame.
 */
using UnityEngine;

public class buttonUnlockDoor : MonoBehaviour
{
    [SerializeField]
    private Sprite unlockedDoor;
    private GameObject[] buttonTiles;
    private GameObject door;
    private int totalButtons;
    private int buttonsPressed;

    // Start is called before the first frame update
    void Start()
    {
        buttonTiles = GameObject.FindGameObjectsWithTag("button");
        foreach(GameObject block in GameObject.FindGameObjectsWithTag("blockDoor"))
        {
            // If several doors lie within 7 units, the last one found is kept.
            if (Vector3.Distance(transform.position, block.transform.position) <= 7f)
            {
                door = block;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        totalButtons = 0;
        buttonsPressed = 0;
        foreach(GameObject buttonTile in buttonTiles)
        {
            if(Vector3.Distance(transform.position, buttonTile.transform.position) <= 6f)
            {
                totalButtons += 1;
                if(buttonTile.GetComponent<IsPressed>().pressed())
                {
                    buttonsPressed += 1;
                }
            }
        }
        // At least one button must be in range. For example, with three buttons within 6 units and
        // all three pressed, the door swaps sprite and moves to layer 12.
        if(buttonsPressed > 0 && totalButtons == buttonsPressed)
        {
            door.GetComponent<SpriteRenderer>().sprite = unlockedDoor;
            door.layer = 12;
        }
    }
}
