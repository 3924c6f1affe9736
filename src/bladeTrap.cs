/*
 * Drives a blade trap that lunges from its start point along one axis toward the player, then
 * slides back. MoveTo, which the detector scripts call, picks a target and sets moving. Update
 * then runs the outgoing leg and the return leg. Touching a ghost snaps the trap home at once.
 */
using UnityEngine;

public class bladeTrap : MonoBehaviour
{
    [SerializeField]
    private float speed = 200f;
    private Rigidbody rb;
    /// <summary>
    /// Captured in Start, so it is wherever the trap sits in the scene when play begins.
    /// </summary>
    private Vector3 origin;
    private Vector3 destination;
    private Vector3 direction;
    public float h_range = 6f;
    public float v_range = 3f;
    public bool destReached;
    public bool moving;
    public bool active;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        direction = Vector3.zero;
        origin = transform.position;
        destReached = false;
        moving = false;
        active = false;
    }

    public void MoveTo(Vector3 position)
    {
        // The dominant axis of this vector decides the lunge, and ties go vertical. For example, a
        // player offset by (3, 1) gives a larger x part, so the trap heads h_range to the right.
        // The target's z is forced to 0.
        direction = (position - transform.position).normalized;
        if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
        {
            if (direction.x < 0)
            {
                // Move left
                destination = new Vector3(transform.position.x - h_range, transform.position.y, 0);
            }
            else
            {
                // Move right
                destination = new Vector3(transform.position.x + h_range, transform.position.y, 0);
            }
        }
        else
        {
            if (direction.y < 0)
            {
                // Move down
                destination = new Vector3(transform.position.x, transform.position.y - v_range, 0);
            }
            else
            {
                // Move up
                destination = new Vector3(transform.position.x, transform.position.y + v_range, 0);
            }
        }
        moving = true;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Outgoing leg at full speed, snapping to the target once within 0.1. Because destReached
        // flips here, the return block below starts in the same frame.
        if (!destReached && moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if(Vector3.Distance(transform.position, destination) <= 0.1f)
            {
                transform.position = destination;
                rb.velocity = Vector3.zero;
                destReached = true;
            }
        }
        if(destReached & moving)
        {
            // The return runs at half the outgoing speed, and clearing moving lets the detectors
            // trigger the trap again.
            transform.position = Vector3.MoveTowards(transform.position, origin, 0.5f * speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, origin) <= 0.1f)
            {
                transform.position = origin;
                rb.velocity = Vector3.zero;
                destReached = false;
                moving = false;
            }
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ghost"))
        {
            transform.position = origin;
            rb.velocity = Vector3.zero;
            destReached = false;
            moving = false;
        }
    }
}
