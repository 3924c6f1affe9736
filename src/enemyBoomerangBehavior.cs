/*
 * Runs an enemy's boomerang: it flies to a target, then returns to a fixed origin point. Both
 * points must be set before Start aims the launch. Once the boomerang is within 1 unit of the
 * origin and touching a Goriya, it clears that thrower's boomerangSpawned flag and destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class enemyBoomerangBehavior : MonoBehaviour
{
    [SerializeField]
    private bool going = true;
    [SerializeField]
    private float speed = 8f;
    private Rigidbody rb;
    public bool reachedOrigin;
    private Vector3 destination;
    private Vector3 origin;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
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
        // Unlike the player's boomerang, this one returns to the stored origin rather than to its
        // thrower's current spot.
        if (!going)
        {
            rb.velocity = (origin - transform.position).normalized * speed;
            if (Vector3.Distance(origin, transform.position) <= 1f) {
                reachedOrigin = true;
            }
        }

    }

    public void initDestination(Vector3 position)
    {
        destination = position;
    }

    public void initOrigin(Vector3 position) {
        origin = position;
    }

    void OnCollisionEnter(Collision coll)
    {
        // Any solid hit starts the return early.
        going = false;
    }

    void OnTriggerStay(Collider other) {
        if(other.GetComponent<GoriyaMovement>() != null && reachedOrigin)
        {
            other.GetComponent<GoriyaMovement>().boomerangSpawned = false;
            Destroy(gameObject);
        }
    }
}
