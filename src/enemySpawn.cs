/*
 * Spawns a room's enemies hidden and shows them only while the player is inside this trigger.
 * Start creates one enemy per configured position. Update counts the ones still alive into
 * num_enemies, which other room scripts read.
 */
using UnityEngine;

public class enemySpawn : MonoBehaviour
{
    [SerializeField]
    private GameObject enemyPrefab;
    public GameObject[] enemies;
    [SerializeField]
    private Vector3[] enemyPositions;
    public int num_enemies;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        for (int i = 0; i < enemyPositions.Length; i++) {
            // The enemies array must already be at least as long as enemyPositions.
            enemies[i] = Instantiate(enemyPrefab, enemyPositions[i], Quaternion.identity);
            enemies[i].SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other){
        if(other.CompareTag("Player")){
            Debug.Log("Player entered room");
            for (int i = 0; i < enemyPositions.Length; i++) 
            {
                foreach(GameObject enemy in enemies)
                {
                   // Unity treats destroyed objects as false, so killed enemies are skipped.
                   if(enemy) {
                       enemy.SetActive(true);
                   }
                }
            }
        }
    }
    void OnTriggerExit(Collider other){
        if(other.CompareTag("Player")){
            Debug.Log("Player exited room");
            foreach (GameObject enemy in enemies)
            {
                if(enemy) {
                    // Leaving the room deactivates the survivors, and re-entering restores them
                    // where they were.
                    enemy.SetActive(false);
                }
            }
        }
    }
    void Update() {
        num_enemies = 0;
        foreach (GameObject enemy in enemies)
        {
            if(enemy) {
                // The count drops only as enemies are destroyed, not when they are deactivated.
                num_enemies += 1;
            }
        }
    }
}
