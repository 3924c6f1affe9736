/*
 * Faster, double-spin enemy boomerang. It flies to a target, returns to an origin point, and
 * removes itself once back in a CustomGoriya's trigger. Hitting a ghost destroys it outright.
 */
using UnityEngine;

[System.Serializable]
public class hyperBoomerangBehavior : MonoBehaviour
{
    [SerializeField]
    private bool going = true;
    [SerializeField]
    private float speed = 16f;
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
        transform.Rotate(0, 0, 60);
        if (Vector3.Distance(destination, transform.position) <= 0.1)
        {
            going = false;
        }
        if (!going)
        {
            rb.velocity = (origin - transform.position).normalized * speed;
            if (Vector3.Distance(origin, transform.position) <= 1f)
            {
                reachedOrigin = true;
            }
        }

    }

    public void initDestination(Vector3 position)
    {
        destination = position;
    }

    public void initOrigin(Vector3 position)
    {
        origin = position;
    }

    void OnCollisionEnter(Collision coll)
    {
        going = false;
        if(coll.gameObject.CompareTag("ghost"))
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Unlike the other enemy boomerang, it clears no flag on its thrower.
        if (other.GetComponent<CustomGoriya>() != null && reachedOrigin)
        {
            Destroy(gameObject);
        }
    }
}
