/*
 * Lets the player drop ghost copies with X, one tile ahead in the last faced direction, and keeps
 * at most eight of them. Update tracks the facing from the movement axes while control is enabled.
 * makeGhost places the ghost at a half-unit-snapped spot and queues it, and Update destroys the
 * oldest once the queue exceeds eight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class createGhost : MonoBehaviour
{
    [SerializeField]
    private ArrowKeyMovement movement;
    [SerializeField]
    private GameObject ghostPrefab;
    [SerializeField]
    private Queue<GameObject> ghosts;
    private enum orientations{up, left, down, right}
    /// <summary>
    /// Until a direction is pressed, this keeps the enum default, up.
    /// </summary>
    private orientations orientation;
    // Start is called before the first frame update
    void Start()
    {
        movement = GetComponent<ArrowKeyMovement>();
        ghosts = new Queue<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        if(movement.controlEnabled)
        {
            // With no input the orientation is left unchanged, so the last direction pressed
            // persists. Horizontal input takes priority over vertical.
            if (Input.GetAxisRaw("Horizontal") > 0f)
            { 
                orientation = orientations.right;
            }
            else if (Input.GetAxisRaw("Horizontal") < 0f)
            { 
                orientation = orientations.left;
            }
            else if (Input.GetAxisRaw("Vertical") > 0f)
            {
                orientation = orientations.up;
            }
            else if (Input.GetAxisRaw("Vertical") < 0f)
            {
                orientation = orientations.down;
            }
        }

        if(Input.GetKeyDown(KeyCode.X) && movement.controlEnabled) {
            makeGhost(gameObject.transform);
        }
        if(ghosts.Count > 8){
            // Only one ghost is removed per frame. When it is created from an enqueue, the ninth
            // ghost pushes the first one out.
            Destroy(ghosts.Dequeue());
        }
    }

    public void makeGhost(Transform transform) {
        Debug.Log("Ghost created");
        if(orientation == orientations.up){
            ghosts.Enqueue(Instantiate(ghostPrefab, new Vector3(roundToHalf(transform.position.x), roundToHalf(transform.position.y + 1), transform.position.z), Quaternion.identity));
        }
        else if(orientation == orientations.right){
            ghosts.Enqueue(Instantiate(ghostPrefab, new Vector3(roundToHalf(transform.position.x + 1), roundToHalf(transform.position.y), transform.position.z), Quaternion.identity));
        }
        else if(orientation == orientations.down){
            ghosts.Enqueue(Instantiate(ghostPrefab, new Vector3(roundToHalf(transform.position.x), roundToHalf(transform.position.y - 1), transform.position.z), Quaternion.identity));
        }
        else if(orientation == orientations.left){
            ghosts.Enqueue(Instantiate(ghostPrefab, new Vector3(roundToHalf(transform.position.x - 1), roundToHalf(transform.position.y), transform.position.z), Quaternion.identity));
        }
    }

    /// <summary>
    /// Snaps to the nearest multiple of 0.5. For example, 1.3 becomes 2.6, which rounds to 3 and
    /// gives 1.5. Mathf.Round sends exact halves to the even neighbour, so 0.25 gives 0.
    /// </summary>
    float roundToHalf(float n)
    {
        // Snaps to the nearest multiple of 0.5. For example, 1.3 becomes 2.6, which rounds to 3
        // and gives 1.5. Mathf.Round sends exact halves to the even neighbour, so 0.25 gives 0.
        return Mathf.Round(n / 0.5f) * 0.5f;
    }
}
