/*
 * Horizontal trigger child of a blade trap that launches the parent toward the player when the
 * player enters.
 */
using UnityEngine;

public class detectPlayer_horizontal : MonoBehaviour
{
    private Rigidbody rb;
    private bladeTrap bt;

    // Start is called before the first frame update
    void Start()
    {
        rb = transform.parent.GetComponent<Rigidbody>();
        bt = transform.parent.GetComponent<bladeTrap>();
        // The box is sized to twice h_range, matching the trap's horizontal reach.
        this.GetComponent<BoxCollider>().size = new Vector3(bt.h_range * 2, 1, 0);
    }

    void OnTriggerEnter(Collider other)
    {
        if (bt.active && !bt.moving && other.CompareTag("Player") && !GameControl.instance.godMode)
        {
            bt.MoveTo(other.transform.position);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // The Stay check re-arms the trap for a player who is still inside when the blade returns
        // home.
        if (bt.active && !bt.moving && other.CompareTag("Player") && !GameControl.instance.godMode)
        {
            bt.MoveTo(other.transform.position);
        }
    }
}
