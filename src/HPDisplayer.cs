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
    // The text update is skipped without a target, but the death check below still reads hasHealth
    // and fails if it is unset.
    if (hasHealth != null && HpText != null) {
      HpText.text = "HP: " + hasHealth.getHealth() + "/" + hasHealth.getMaxHealth();
    }
    // Reaching zero health reloads the current scene.
    if(hasHealth.getHealth() <= 0) {
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
  }
}
