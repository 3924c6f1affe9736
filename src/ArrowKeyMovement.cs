using UnityEngine;

/// <summary>
/// Moves the player with the arrow keys while control is enabled; other scripts take control away
/// during knockback, room transitions and captures.
/// </summary>
public class ArrowKeyMovement : MonoBehaviour
{
    public float movementSpeed = 5f;
    public bool controlEnabled = true;
    private Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (controlEnabled) {
            rb.velocity = GetInput() * movementSpeed;
        }
    }

    public Vector2 GetInput()
    {
        return new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
    }

    public void DisableControl()
    {
        rb.velocity = Vector3.zero;
        controlEnabled = false;
    }

    public void EnableControl()
    {
        controlEnabled = true;
    }
}
