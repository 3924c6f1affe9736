/*
 * Spawns one randomly chosen item prefab at this object's position.
 */
using UnityEngine;

public class itemDrop : MonoBehaviour
{
    [SerializeField]
    private GameObject[] itemPrefabs;
    public void ItemDrop() {
        // The integer Range excludes its maximum, so three prefabs give index 0, 1 or 2.
        int itemType = Random.Range(0, itemPrefabs.Length);
        Debug.Log(itemPrefabs[itemType]);
        Instantiate(itemPrefabs[itemType], transform.position, Quaternion.identity);
    }

}
