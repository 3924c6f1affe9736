using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HPDisplayer : MonoBehaviour {

  public HasHealth hasHealth;

  private Text HpText;

  // Start is called before the first frame update
  void Start () {
    HpText = GetComponent<Text> ();
  }

  // Update is called once per frame
  void Update () {
    // Without a target both the text update and the death check are skipped.
    if (hasHealth != null && HpText != null) {
      HpText.text = "HP: " + hasHealth.getHealth() + "/" + hasHealth.getMaxHealth();
    }
    // Reaching zero health reloads the current scene.
    if(hasHealth != null && hasHealth.getHealth() <= 0) {
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
  }
}
