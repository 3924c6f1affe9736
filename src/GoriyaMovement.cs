/*
 * Drives a Goriya enemy's facing, its sprite animation and its boomerang attack, working alongside
 * the LinearMovement and moveIntent components on the same object. Each frame, Update reads the
 * Rigidbody velocity to choose one of four orientations and sets the animator flags to match.
 * While the Goriya faces up or down, the Flip coroutine mirrors the sprite back and forth. When
 * LinearMovement reports a pause and no boomerang is out, Attack may throw a boomerang in the
 * facing direction and disables movement through moveIntent. Movement is enabled again once the
 * boomerang object no longer exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoriyaMovement : MonoBehaviour
{
	/// <summary>
	/// The stored facing starts at up, the first enum value, and stays there until the Goriya first
	/// moves.
	/// </summary>
	private enum orientations {up, right, down, left};
	/// <summary>
	/// LinearMovement reads this once in its Start as the cap on units per move; infinity leaves
	/// the cap to the raycast distance.
	/// </summary>
	public float maxDistance = Mathf.Infinity;
	private Rigidbody rb;
	private moveIntent intent;
	private Animator anim;
	private SpriteRenderer renderer;
	private LinearMovement movement;
	private orientations current_orientation;
	public GameObject boomerangPrefab;
	private GameObject boomerang;
	/// <summary>
	/// Attack sets this; Update clears it once the boomerang object no longer exists, and OnDisable
	/// clears it too.
	/// </summary>
	public bool boomerangSpawned;
	// Start is called before the first frame update
	void Start()
	{
		rb = GetComponent<Rigidbody>();
		intent = GetComponent<moveIntent>();
		anim = GetComponent<Animator>();
		renderer = GetComponent<SpriteRenderer>();
		movement = GetComponent<LinearMovement>();
		StartCoroutine(Flip());
	}

	// Update is called once per frame
	void Update()
	{
		// A destroyed boomerang compares equal to null in Unity, so this also frees the Goriya
		// once its boomerang is gone; enableMovement is called on every frame while no boomerang
		// exists.
		if (boomerang == null)
		{
			boomerangSpawned = false;
			intent.enableMovement();
		}
		// Vertical velocity is tested before horizontal, so a diagonal velocity counts as up or
		// down; when the Goriya is not moving, the last orientation is kept.
		if (rb.velocity.y > 0 && intent.isMoving())
		{
			current_orientation = orientations.up;
			anim.SetBool("facingUp", true);
			anim.SetBool("facingDown", false);
			anim.SetBool("facingSide", false);
		}
		else if (rb.velocity.y < 0 && intent.isMoving())
		{
			current_orientation = orientations.down;
			anim.SetBool("facingUp", false);
			anim.SetBool("facingDown", true);
			anim.SetBool("facingSide", false);
		}
		else if (rb.velocity.x > 0 && intent.isMoving())
		{
			current_orientation = orientations.right;
			anim.SetBool("facingUp", false);
			anim.SetBool("facingDown", false);
			anim.SetBool("facingSide", true);
			renderer.flipX = false;
		}
		else if (rb.velocity.x < 0 && intent.isMoving())
		{
			current_orientation = orientations.left;
			anim.SetBool("facingUp", false);
			anim.SetBool("facingDown", false);
			anim.SetBool("facingSide", true);
			renderer.flipX = true;
		}
		// An attack needs all of these: the Goriya is between moves, is not stunned, has no
		// boomerang out and has open space ahead. Random.Range(0f, 10f) <= 1f then gives roughly a
		// one-in-ten chance on each frame that meets the rest.
		if (movement.pause == true && !intent.isStunned() && !boomerangSpawned && !facingWall() && Random.Range(0f, 10f) <= 1f)
		{
			Attack();
		}
	}
	private void OnDisable()
	{
		Destroy(boomerang);
		boomerangSpawned = false;
	}
	/// <summary>
	/// Runs for the component's lifetime. It toggles flipX every 0.1 seconds while facing up or
	/// down; otherwise it yields one frame at a time, so it resumes at once when the facing
	/// changes.
	/// </summary>
	IEnumerator Flip()
	{
		while (true)
		{
			if (current_orientation == orientations.up || current_orientation == orientations.down)
			{
				if (renderer.flipX == false)
				{
					renderer.flipX = true;
				}
				else
				{
					renderer.flipX = false;
				}
				yield return new WaitForSeconds(0.1f);
			}
			else
			{
				yield return null;
			}
		}
	}
	/// <summary>
	/// Spawns the boomerang one unit ahead, aims it seven units out along the facing axis and gives
	/// it the current position as its origin. For example, at (2, 3, 0) facing right it spawns at
	/// (3, 3, 0) and heads for (9, 3, 0).
	/// </summary>
	private void Attack()
	{
		switch (current_orientation)
		{

			case orientations.up:
				boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity);
				boomerang.GetComponent<enemyBoomerangBehavior>().initDestination(new Vector3(transform.position.x, transform.position.y + 7, transform.position.z));
				boomerang.GetComponent<enemyBoomerangBehavior>().initOrigin(transform.position);
				break;
			case orientations.right:
				boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x + 1, transform.position.y, transform.position.z), Quaternion.identity);
				boomerang.GetComponent<enemyBoomerangBehavior>().initDestination(new Vector3(transform.position.x + 7, transform.position.y, transform.position.z));
				boomerang.GetComponent<enemyBoomerangBehavior>().initOrigin(transform.position);
				break;
			case orientations.down:
				boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), Quaternion.identity);
				boomerang.GetComponent<enemyBoomerangBehavior>().initDestination(new Vector3(transform.position.x, transform.position.y - 7, transform.position.z));
				boomerang.GetComponent<enemyBoomerangBehavior>().initOrigin(transform.position);
				break;
			case orientations.left:
				boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x - 1, transform.position.y, transform.position.z), Quaternion.identity);
				boomerang.GetComponent<enemyBoomerangBehavior>().initDestination(new Vector3(transform.position.x - 7, transform.position.y, transform.position.z));
				boomerang.GetComponent<enemyBoomerangBehavior>().initOrigin(transform.position);
				break;
			default:
				Debug.Log("Goriya is facing a strange direction");
				break;
		}
		// Movement stays disabled until Update finds the boomerang gone.
		boomerangSpawned = true;
		intent.disableMovement();
	}
	/// <summary>
	/// Casts one ray from the Goriya's position along its facing, with left handled by the default
	/// case. A hit closer than one unit, or no hit at all, counts as a wall, so an attack needs at
	/// least one unit of open space ahead.
	/// </summary>
	private bool facingWall()
	{
		RaycastHit hit;
		switch (current_orientation)
		{
			case orientations.up:
				if (Physics.Raycast(transform.position, Vector3.up, out hit, Mathf.Infinity))
				{
					if (hit.distance >= 1f)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				return true;
			case orientations.right:
				if (Physics.Raycast(transform.position, Vector3.right, out hit, Mathf.Infinity))
				{
					if (hit.distance >= 1f)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				return true;
			case orientations.down:
				if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity))
				{
					if (hit.distance >= 1f)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				return true;
			default:
				if (Physics.Raycast(transform.position, Vector3.left, out hit, Mathf.Infinity))
				{
					if (hit.distance >= 1f)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				return true;
		}
	}
}
