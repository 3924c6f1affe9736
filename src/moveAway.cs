/*
 * Keeps a moving enemy's animator facing in step with its Rigidbody velocity. It halts the enemy
 * on any collision by clearing the shared moveIntent movement and calculation flags.
 */
using UnityEngine;

public class moveAway : MonoBehaviour
{
	public float speed = 0.35f;
	private Rigidbody rb;
	private moveIntent intent;
	private Animator anim;
	// Start is called before the first frame update
	void Start()
	{
		intent = GetComponent<moveIntent>();
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody>();
	}

	// Update is called once per frame
	void Update()
	{
		if (intent.isMoving())
        {
			// Here a positive x velocity sets flipX true, so the side sprite is mirrored the
			// opposite way from GoriyaMovement's.
			if (rb.velocity.x > 0)
            {
				anim.SetBool("facingDown", false);
				anim.SetBool("facingUp", false);
				anim.SetBool("facingSide", true);
				GetComponent<SpriteRenderer>().flipX = true;
			}
			if (rb.velocity.x < 0)
            {
				anim.SetBool("facingDown", false);
				anim.SetBool("facingUp", false);
				anim.SetBool("facingSide", true);
				GetComponent<SpriteRenderer>().flipX = false;
			}
			// The vertical checks run after the horizontal ones, so any nonzero y velocity
			// overrides a side facing set just above.
			if (rb.velocity.y > 0)
            {
				anim.SetBool("facingDown", false);
				anim.SetBool("facingUp", true);
				anim.SetBool("facingSide", false);
			}
			if (rb.velocity.y < 0)
            {
				anim.SetBool("facingDown", true);
				anim.SetBool("facingUp", false);
				anim.SetBool("facingSide", false);
			}
        }
	}
	private void OnCollisionEnter(Collision coll)
	{
		// Both enter and stay stop the body, so a move pressed against a wall cannot continue.
		rb.velocity = Vector3.zero;
		intent.endMovement();
		intent.endCalculation();
	}
	private void OnCollisionStay(Collision coll)
	{
		rb.velocity = Vector3.zero;
		intent.endMovement();
		intent.endCalculation();
	}
}
