using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component;
    void Start(){
        //normally updating the rupees for the text could be done via the GameControl script but
        //this particular test text was made before that thought
    text_component = GetComponent<Text>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(inventory != null && text_component != null){
            // Refreshed every frame, so the label always matches the inventory, for example "X12"
            // with 12 rupees.
            text_component.text = "X" + inventory.GetRupees().ToString();
        }
    }
}
