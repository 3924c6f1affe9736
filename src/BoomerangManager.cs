using UnityEngine;
using System;

[Serializable]
public class BoomerangManager : MonoBehaviour
{
    GameObject boomerangCollector;
    [SerializeField]
    GameObject collectablePrefab;
    // Start is called before the first frame update
    void Start()
    {
        // The reward starts hidden at a fixed world position.
        boomerangCollector = Instantiate(collectablePrefab, new Vector3(15.5f, 39f, 0f), Quaternion.identity);
        boomerangCollector.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Requires enemySpawn on this object. Once no enemies remain, the reward appears and the
        // manager removes itself, so this happens only once.
        if (GetComponent<enemySpawn>().num_enemies <= 0) {
            boomerangCollector.SetActive(true);
            Destroy(gameObject);
        }
    }
}
