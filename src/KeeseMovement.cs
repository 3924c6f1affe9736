/*
 * Moves a Keese in bursts along eight directions. FixedUpdate raycasts from its position to find
 * open directions and their free distances, and Update picks one at random, sets a velocity and
 * sets a destination a few units away. On arrival, or on touching a layer 8 collider, the wait
 * coroutine stops the Keese for one to two seconds. It then clears the lists and flags so that a
 * fresh scan runs. The moving, calculated and resting flags keep these steps in order across
 * frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KeeseMovement : MonoBehaviour
{
	private Rigidbody rb;
	private Animator anim;
	private float moveDistance;
	public float moveSpeed = 70f;
	private Vector3 destination;
	public bool moving;
	/// <summary>
	/// Set once a scan has filled the lists; Update picks a move only after this.
	/// </summary>
	public bool calculated;
	private bool resting;
	private enum moveDir {left, upleft, up, upright, right, downleft, downright, down};
	/// <summary>
	/// dirs and dirDist are parallel lists: entry i of dirDist holds the free distance for entry i
	/// of dirs.
	/// </summary>
	private List<moveDir> dirs = new List<moveDir>();
	private List<float> dirDist = new List<float>();
	// Start is called before the first frame update
	void Start()
	{
		rb = GetComponent<Rigidbody>();
		anim = GetComponent<Animator>();
	}

	void FixedUpdate()
	{
		if (!moving && !calculated)
		{
			RaycastHit hit;
			// A direction is kept only if the nearest hit is at least one unit away; a ray that
			// hits nothing adds no entry.
			if (Physics.Raycast(transform.position, Vector3.left, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.left);
					dirDist.Add(hit.distance);
				}
			}
			if (Physics.Raycast(transform.position, new Vector3(-1, 1, 0), out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.upleft);
					// Diagonal distances lose one unit before use; a diagonal move of n on each
					// axis travels about 1.41 times n along this ray.
					dirDist.Add(hit.distance - 1f);
				}
			}
			if (Physics.Raycast(transform.position, Vector3.up, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.up);
					dirDist.Add(hit.distance);
				}
			}
			if (Physics.Raycast(transform.position, new Vector3(1, 1, 0), out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.upright);
					dirDist.Add(hit.distance - 1f);
				}
			}
			if (Physics.Raycast(transform.position, Vector3.right, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.right);
					dirDist.Add(hit.distance);
				}
			}
			if (Physics.Raycast(transform.position, new Vector3(1, -1, 0), out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.downright);
					dirDist.Add(hit.distance - 1f);
				}
			}
			if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.down);
					dirDist.Add(hit.distance);
				}
			}
			if (Physics.Raycast(transform.position, new Vector3(-1, -1, 0), out hit, Mathf.Infinity))
			{
				if (hit.distance >= 1f)
				{
					dirs.Add(moveDir.downleft);
					dirDist.Add(hit.distance - 1f);
				}
			}
			calculated = true;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (!moving && calculated)
		{
			// With int arguments, Random.Range excludes the upper bound, so the index always falls
			// within the lists.
			int dirNum = Random.Range(0, dirs.Count);
			int minMove = 1;
			// Longer free runs raise the minimum step. For a free distance of 8.4, floor gives 8,
			// minMove becomes 3, and the int Random.Range below yields 3 to 7; for 2.5 it yields
			// 1.
			if (Mathf.FloorToInt(dirDist[dirNum]) > 6)
			{
				minMove = 3;
			}
			else if (Mathf.FloorToInt(dirDist[dirNum]) > 3)
			{
				minMove = 2;
			}
			int moveDist = Mathf.FloorToInt(Random.Range(minMove, Mathf.FloorToInt(dirDist[dirNum])));
			switch (dirs[dirNum])
			{
				case moveDir.left:
					// Speed is scaled by the fixed physics step, so it does not depend on the frame time.
					rb.velocity = new Vector2(-moveSpeed, 0)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(-moveDist, 0, 0);
					break;
				case moveDir.upleft:
					// Diagonal velocities put moveSpeed on both axes, so they are about 1.41 times
					// faster than straight ones.
					rb.velocity = new Vector2(-moveSpeed, moveSpeed)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(-moveDist, moveDist, 0);
					break;
				case moveDir.up:
					rb.velocity = new Vector2(0, moveSpeed)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(0, moveDist, 0);
					break;
				case moveDir.upright:
					rb.velocity = new Vector2(moveSpeed, moveSpeed)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(moveDist, moveDist, 0);
					break;
				case moveDir.right:
					rb.velocity = new Vector2(moveSpeed, 0)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(moveDist, 0, 0);
					break;
				case moveDir.downright:
					rb.velocity = new Vector2(moveSpeed, -moveSpeed)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(moveDist, -moveDist, 0);
					break;
				case moveDir.down:
					rb.velocity = new Vector2(0, -moveSpeed)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(0, -moveDist, 0);
					break;
				case moveDir.downleft:
					rb.velocity = new Vector2(-moveSpeed, -moveSpeed)*Time.fixedDeltaTime;
					destination = transform.position + new Vector3(-moveDist, -moveDist, 0);
					break;
				default:
					Debug.Log("Something went horribly wrong.");
					break;
			}
			Debug.Log(dirNum.ToString() + "/" + dirs.Count.ToString());
			if (dirNum >= dirs.Count)
			{
				Debug.Log("ERROR!");
			}
			// The flap flag drives the wing animation, and wait turns it off.
			anim.SetBool("flap", true);
			moving = true;
		}
		moveDistance = Vector3.Distance(destination, transform.position);
		// Arrival within 0.1 units counts as reached; one rest runs at a time.
		if (moveDistance <= 0.1 && !resting)
		{
			rb.velocity = Vector3.zero;
			// Snaps x to the nearest half unit and y to the nearest whole unit, so the next scan
			// starts from the grid.
			snapPosition();
			StartCoroutine(wait());
		}
	}
	private void OnCollisionEnter(Collision coll)
	{
		// Touching a layer 8 object ends the flight early with a rest. The activeSelf check
		// matters because Unity will not start a coroutine on an inactive object.
		if (coll.gameObject.layer == 8 && this.gameObject.activeSelf && !resting)
		{
			StartCoroutine(wait());
		}
	}
	private void OnCollisionStay(Collision coll)
	{
		if (coll.gameObject.layer == 8 && this.gameObject.activeSelf && !resting)
		{
			StartCoroutine(wait());
		}
	}
	private void OnDisable()
	{
		// A rest cut short by hiding the Keese starts again once it is shown.
		resting = false;
	}
	/// <summary>
	/// Rests for a random 1.0 to 2.0 seconds, then clears both lists and all three flags; only
	/// after that does FixedUpdate scan again from the new position.
	/// </summary>
	IEnumerator wait()
	{
		resting = true;
		rb.velocity = Vector3.zero;
		anim.SetBool("flap", false);
		float waitTime = Random.Range(1.0f, 2.0f);
		yield return new WaitForSeconds(waitTime);
		
		dirs.Clear();
		dirDist.Clear();
		moving = false;
		calculated = false;
		resting = false;
	}
	private void snapPosition()
	{
		transform.position = new Vector3(roundToHalf(transform.position.x), Mathf.RoundToInt(transform.position.y), 0);
	}
	private float roundToHalf(float n)
	{
		// Divides by 0.5, rounds and scales back: 3.3 becomes 6.6, rounds to 7 and gives 3.5.
		// Mathf.Round sends exact halves to the even number, so 3.25 gives 3.0.
		return Mathf.Round(n/0.5f)*0.5f;
	}
}
