using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Caches the Text component and does nothing else for now.
/// </summary>
public class WeaponDisplayerText : MonoBehaviour
{
    private Text textComponent;
    // Start is called before the first frame update
    //UI element that will change depending on what weapon is being used by the player
    void Start()
    {
        textComponent = GetComponent<Text>();
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
