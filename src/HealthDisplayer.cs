/*
 * Shows health as heart icons, two points per heart, and hides the hearts beyond what max health
 * allows.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthDisplayer : MonoBehaviour {
  public HasHealth health;
  public Image[] hearts;
  public Sprite fullHeart;
  public Sprite halfHeart;
  public Sprite emptyHeart;

  // Update is called once per frame
  void Update () {
    for (int i = 0; i < hearts.Length; i++) {
      // For health 5, floor(5/2) = 2, so hearts 0 and 1 are full. Heart 2 is half because 5 % 2 ==
      // 1, and the rest are empty.
      if (i < Mathf.Floor (health.getHealth () / 2)) {
        hearts[i].sprite = fullHeart;
      } else if (i == Mathf.Floor (health.getHealth () / 2) && health.getHealth () % 2 == 1) {
        hearts[i].sprite = halfHeart;
      } else {
        hearts[i].sprite = emptyHeart;
      }

      // Max health 6 enables three hearts; an odd maximum rounds down, so 7 also shows three.
      if (i < Mathf.Floor (health.getMaxHealth () / 2)) {
        hearts[i].enabled = true;
      } else {
        hearts[i].enabled = false;
      }
    }
  }
}
