using System.Collections.Generic;
using UnityEngine;

// perfect time to deepen our understanding of object-oriented paradigms and design and craft logic around lambda functions to pass into the controller
public class ZALVATOFunBallController : MonoBehaviour
{
    /// <summary>
    /// Every callback in collision_callbacks is called, in list order, on each collision enter.
    /// </summary>
    public delegate void VoidFunctionCollisionParam(Collision coll);
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();
    
    public float acceleration = 1f;
    private Rigidbody rb;
    void Awake()
    {
        // Fetched in Awake so rb is ready before the first Update.
        rb = GetComponent<Rigidbody>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Freezing Z keeps the ball in the 2D plane.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {
        // Each axis (-1 to 1) adds velocity scaled by frame time. Holding right for 1 s at
        // acceleration 1 adds about 1 unit/s, and nothing here caps it.
        rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
    }

    private void OnCollisionEnter(Collision collision)
    {
        foreach (VoidFunctionCollisionParam void_func in collision_callbacks) {
            void_func(collision);
        }
    }
}
