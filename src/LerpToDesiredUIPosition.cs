using UnityEngine;

/// <summary>
/// Side panel that eases toward shown or hidden whenever Space is pressed.
/// </summary>
public class LerpToDesiredUIPosition : MonoBehaviour
{
  public float ease_factor = 0.1f;
  private RectTransform rt;
  private bool hidden = false;

  // Start is called before the first frame update
  void Start()
  {
      rt = GetComponent<RectTransform> ();
  }

  // Update is called once per frame
  void Update()
  {
    ProcessControls();
    Vector2 desired_position = Vector2.zero;
    if (hidden) {
      desired_position = new Vector2(-272,0);
    }
    // Moves a tenth of the remaining gap each frame, so the slide slows as it nears the target and
    // its speed depends on frame rate.
    rt.anchoredPosition += (desired_position-rt.anchoredPosition)*ease_factor;
  }

  void ProcessControls()
  {
    if (Input.GetKeyDown(KeyCode.Space)) {
      hidden = !hidden;
    }
  }
}
