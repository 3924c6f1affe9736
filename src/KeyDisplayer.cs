using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the key count as "X" plus the number, for example "X2".
/// </summary>
public class KeyDisplayer : MonoBehaviour
{

    public Inventory inventory;

    private Text text_component;

    // Start is called before the first frame update
    void Start()
    {
        text_component = GetComponent<Text> ();
    }

    // Update is called once per frame
    void Update()
    {
        if (inventory != null && text_component != null) {
            text_component.text = "X" + inventory.GetKeys ();
        }
    }
}
