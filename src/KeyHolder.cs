/*
 * Gives a randomly chosen spawned enemy a key that follows it and stays untagged while carried.
 * Once that enemy is gone, the key is tagged key and this component removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KeyHolder : MonoBehaviour {
  private GameObject key;
  private GameObject holder;
  private int num_enemies;
  [SerializeField]
  private GameObject keyPrefab;
  // Start is called before the first frame update
  void Start () {
    GameObject[] enemyArray = GetComponent<enemySpawn> ().enemies;
    num_enemies = GetComponent<enemySpawn> ().num_enemies;
    // With int arguments, Random.Range excludes the upper bound, so the index runs from 0 to
    // num_enemies - 1.
    int rollenemyNum = Random.Range (0, num_enemies);
    holder = enemyArray[rollenemyNum];
    key = Instantiate (keyPrefab, holder.transform);
    key.transform.parent = holder.transform;
    key.tag = "Untagged";
  }

  // Update is called once per frame
  void Update () {
    if (holder) {
      key.transform.position = holder.transform.position;
    }
    if (holder == null) {
      key.tag = "key";
      Destroy (this);
    }
  }
}
