/*
 * Moves a grid enemy one straight run at a time along the four axes, coordinating through the
 * shared moveIntent component. FixedUpdate raycasts left, up, right and down to list the open
 * directions with their free distances, and marks the calculation as started. Update then picks
 * one direction at random, sets the velocity and a destination, and marks the movement as started.
 * Arrival, a stop, a collision, or a trigger from anything but the player or a manager ends the
 * run and clears the lists. All of these except the trigger also snap the enemy to the grid and
 * set pause.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LinearMovement : MonoBehaviour
{
	public enum moveDir{left, up, right, down};
	private Rigidbody rb;
	public float moveSpeed = 30f;
	private float moveDistance;
	private float maxDistance;
	private moveIntent intent;
	/// <summary>
	/// Set by snapPosition and cleared when a new move begins; GoriyaMovement reads it so that it
	/// attacks only between moves.
	/// </summary>
	public bool pause;
	private Vector3 destination;
	public List<moveDir> dirs = new List<moveDir>();
	public List<float> dirDist = new List<float>();
	public float force = 40f;

	// Start is called before the first frame update
	void Start()
	{
		rb = GetComponent<Rigidbody>();
		intent = GetComponent<moveIntent>();
		// maxDistance comes from the first of these movement components found on the object; if
		// none is present, it keeps the default 0.
		if (GetComponent<StalfosMovement>() != null)
		{
			maxDistance = GetComponent<StalfosMovement>().maxDistance;
		}
		else if (GetComponent<GelMovement>() != null)
		{
			maxDistance = GetComponent<GelMovement>().maxDistance;
		}
		else if (GetComponent<GoriyaMovement>() != null)
		{
			maxDistance = GetComponent<GoriyaMovement>().maxDistance;
		}
	}

	void FixedUpdate()
	{
		if (intent.allowMovement() && !intent.isMoving() && !intent.isCalculated() && !intent.isStunned())
		{
			RaycastHit hit;
			if (Physics.Raycast(transform.position, Vector3.left, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.left);
					dirDist.Add(hit.distance);
					// startCalculation is called only when a direction is found, so with no open
					// direction the scan repeats on the next physics step.
					intent.startCalculation();
				}
			}
			if (Physics.Raycast(transform.position, Vector3.up, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.up);
					dirDist.Add(hit.distance);
					intent.startCalculation();
				}
			}
			if (Physics.Raycast(transform.position, Vector3.right, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.right);
					dirDist.Add(hit.distance);
					intent.startCalculation();
				}
			}
			if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.down);
					dirDist.Add(hit.distance);
					intent.startCalculation();
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{

		if (intent.allowMovement() && !intent.isMoving() && intent.isCalculated() && !intent.isStunned())
		{
			int dirNum = Random.Range(0, dirs.Count);
			int moveDist = 0;
			// With the default infinite maxDistance, the else branch always runs. For maxDistance
			// 3 and free distance 5.6, the float Random.Range(1, 3) floors to 1 to 3. In the else
			// branch the int overload excludes its upper bound, so a free distance of 5.6 gives 1
			// to 4.
			if (maxDistance < Mathf.FloorToInt(dirDist[dirNum]))
			{
				moveDist = Mathf.FloorToInt(Random.Range(1, maxDistance));
			}
			else
			{
				moveDist = Mathf.FloorToInt(Random.Range(1, Mathf.FloorToInt(dirDist[dirNum])));
			}
			switch (dirs[dirNum])
			{
				case moveDir.left:
					// Speed is moveSpeed times the frame time at the moment the move starts, and
					// it stays fixed for the rest of the run.
					rb.velocity = new Vector2(-moveSpeed, 0) * Time.deltaTime;
					destination = transform.position + new Vector3(-moveDist, 0, 0);
					break;
				case moveDir.up:
					rb.velocity = new Vector2(0, moveSpeed) * Time.deltaTime;
					destination = transform.position + new Vector3(0, moveDist, 0);
					break;
				case moveDir.right:
					rb.velocity = new Vector2(moveSpeed, 0) * Time.deltaTime;
					destination = transform.position + new Vector3(moveDist, 0, 0);
					break;
				case moveDir.down:
					rb.velocity = new Vector2(0, -moveSpeed) * Time.deltaTime;
					destination = transform.position + new Vector3(0, -moveDist, 0);
					break;
				default:
					Debug.Log("Something went horribly wrong.");
					break;
			}
			pause = false;
			intent.startMovement();
		}
		moveDistance = Vector3.Distance(destination, transform.position);
		// A zero velocity also ends the run, so while the enemy is idle this block runs every
		// frame, re-snapping and keeping pause true until the next move starts.
		if (moveDistance <= 0.1 || rb.velocity == Vector3.zero)
		{
			rb.velocity = Vector3.zero;
			snapPosition();
			intent.endMovement();
			intent.endCalculation();
			dirs.Clear();
			dirDist.Clear();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Triggers from the player or from objects tagged Manager are ignored; any other trigger
		// cancels the move without zeroing the velocity here.
		if (!other.CompareTag("Player") && !other.CompareTag("Manager"))
		{
			intent.endMovement();
			intent.endCalculation();
			dirs.Clear();
			dirDist.Clear();
		}
	}

	private void OnCollisionEnter(Collision coll)
	{
		// Contact with any collider stops the body, resets the shared state and snaps to the grid,
		// so the next scan starts from a grid position.
		rb.velocity = Vector3.zero;
		intent.endMovement();
		intent.endCalculation();
		dirs.Clear();
		dirDist.Clear();
		snapPosition();
	}
	private void OnCollisionStay(Collision coll)
	{
		rb.velocity = Vector3.zero;
		intent.endMovement();
		intent.endCalculation();
		dirs.Clear();
		dirDist.Clear();
		snapPosition();
	}
	private void snapPosition()
	{
		// x snaps to the nearest half unit, y to the nearest whole unit, and z is forced to 0; for
		// example, (2.3, 4.6, 1) becomes (2.5, 5, 0).
		transform.position = new Vector3(roundToHalf(transform.position.x), Mathf.RoundToInt(transform.position.y), 0);
		pause = true;
	}
	private float roundToHalf(float n)
	{
		return Mathf.Round(n / 0.5f) * 0.5f;
	}
}
