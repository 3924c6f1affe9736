/*
 * Runs the player's boomerang: it flies to a set point, then homes back on the player until
 * caught. initDestination must run before Start, which aims the launch velocity at that point.
 * Update turns it around on arrival, and the collision handlers turn it around on any hit. The
 * catch clears GameControl's boomerangSpawned flag.
 */
using UnityEngine;

[System.Serializable]
public class boomerangBehavior : MonoBehaviour
{
    [SerializeField]
    private bool going = true;
    [SerializeField]
    private float speed = 8f;
    private Rigidbody rb;
    private Vector3 destination;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Ignoring the thrower's collider keeps the boomerang from being caught the instant it
        // spawns.
        Physics.IgnoreCollision(GameObject.FindWithTag("Player").GetComponent<Collider>(), GetComponent<Collider>());
        rb.velocity = (destination - transform.position).normalized * speed;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, 30);
        if (Vector3.Distance(destination, transform.position) <= 0.1)
        {
            going = false;
        }
        if (!going)
        {
            // Collision with the player is turned back on only for the return, so contact now
            // counts as a catch.
            Physics.IgnoreCollision(GameObject.FindWithTag("Player").GetComponent<Collider>(), GetComponent<Collider>(), false);
            // The velocity is re-aimed every frame, so the boomerang follows the player as they
            // move.
            rb.velocity = (GameObject.FindWithTag("Player").transform.position
                           - transform.position).normalized * speed;
        }

    }

    public void initDestination(Vector3 position)
    {
        destination = position;
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            GameControl.instance.boomerangSpawned = false;
            UnityEngine.Object.Destroy(gameObject);
        }
        else
        {
            going = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Keese and Gel die outright, while other Enemy-tagged objects are only stunned, and a
        // stun already running is not restarted.
        if(other.GetComponent<KeeseMovement>() != null || other.GetComponent<GelMovement>() != null)
        {
            Destroy(other.gameObject);
            going = false;
        }
        else if(other.CompareTag("Enemy"))
        {
            if(!other.GetComponent<moveIntent>().isStunned())
            {
                other.GetComponent<moveIntent>().stun();
            }
            going = false;
        }
    }
}
