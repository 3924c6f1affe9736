using UnityEngine;

public class aquamentusDoor : MonoBehaviour
{
    /// <summary>
    /// Swaps the sprite and layer of the boss door once this object's enemySpawn count reaches
    /// zero.
    /// </summary>
    [SerializeField] 
    Sprite unlockedDoor;

    GameObject lockedDoor;
    
    // Start is called before the first frame update
    void Start(){
        lockedDoor = GameObject.FindGameObjectWithTag("aquamentusDoor");
    }

    // Update is called once per frame
    void Update(){
        //once the boss is killed, unlock the next door
        if(GetComponent<enemySpawn>().num_enemies <= 0){
            lockedDoor.GetComponent<SpriteRenderer>().sprite = unlockedDoor;
            lockedDoor.layer = 12;
            //script also dies so that it never happens again
            Destroy(this);
        }
    }
}
