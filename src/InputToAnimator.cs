using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Freezes the animation while no movement axis is held, so the sprite pauses mid-step.
/// </summary>
public class InputToAnimator : MonoBehaviour {
  private Animator animator;

  // Start is called before the first frame update
  void Start () { animator = GetComponent<Animator> (); }

  // Update is called once per frame
  void Update () {
    if (Input.GetAxisRaw ("Horizontal") == 0 && Input.GetAxisRaw ("Vertical") == 0) {
      animator.speed = 0;
    } else {
      animator.speed = 1;
    }
  }
}
