/*
 * Shows a fixed hint message in a UI text while the player stands inside this object's trigger,
 * and hides it again when the player leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OldManTextDisplay : MonoBehaviour
{
  // Start is called before the first frame update
  public String message = "EASTMOST PENINSULA\nIS THE SECRET";
  public Text oldManText;
  void Start()
  {
    oldManText.enabled = false;
  }

  void OnTriggerEnter(Collider other)
  {
    if (!other.gameObject.CompareTag("Player"))
    {
      return;
    }
    print("Player has entered\n");

    // The text is reassigned on each entry, so a changed message shows the next time the player
    // enters.
    oldManText.text = message;
    oldManText.enabled = true;
  }
  void OnTriggerExit(Collider other)
  {
    if (!other.gameObject.CompareTag("Player"))
    {
      return;
    }

    print("Player has left\n");
    oldManText.enabled = false;
  }
}
