using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a hidden key at a fixed position and reveals it once the spawner reports no enemies left.
/// </summary>
[System.Serializable]
public class KeyManager : MonoBehaviour
{
    [SerializeField]
    private Vector3 keyPosition;
    private GameObject keyCollector;
    [SerializeField]
    private GameObject collectablePrefab;
    // Start is called before the first frame update
    void Start () {
        keyCollector = Instantiate (collectablePrefab, keyPosition, Quaternion.identity);
        keyCollector.SetActive (false);
    }

    // Update is called once per frame
    void Update () {
        if (GetComponent<enemySpawn> ().num_enemies <= 0) {
            keyCollector.SetActive (true);
            // Destroys the whole manager object, not just this script, so the spawner on it is
            // removed too.
            Destroy (this.gameObject);
        }
    }
}
