/*
 * Shows the inventory's bomb count on the attached Text every frame, e.g. X4, skipping the update
 * if either reference is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombDisplayer : MonoBehaviour
{
    public Inventory inventory;

    Text text_component;
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inventory != null && text_component != null) {
            text_component.text = "X" + inventory.GetBombs();
        }
    }
}
