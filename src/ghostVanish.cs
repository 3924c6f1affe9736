/*
 * Keeps a ghost alive for ten seconds and lets it hold down the button it lands on. Start presses
 * any button within 0.5 units. Either the timer or the Z key destroys the ghost, and OnDestroy
 * releases the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ghostVanish : MonoBehaviour
{
    private GameObject button;
    private Coroutine vanishRoutine;

    // Start is called before the first frame update
    void Start()
    {
        foreach(GameObject tile in GameObject.FindGameObjectsWithTag("button"))
        {
            if (Vector3.Distance(transform.position, tile.transform.position) <= 0.5)
            {
                button = tile;
                button.GetComponent<IsPressed>().ButtonPressed();
            }
        }
        vanishRoutine = StartCoroutine(Vanish());
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Z))
        {
            // Every live ghost checks Z, so one press clears them all.
            StopCoroutine(vanishRoutine);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Because this hook runs on every path to destruction, the button is always released,
    /// including when createGhost removes an old ghost.
    /// </summary>
    void OnDestroy()
    {
        if(button)
        {
            button.GetComponent<IsPressed>().ButtonUnpress();
        }
    }

    IEnumerator Vanish()
    {
        yield return new WaitForSeconds(10f);
        Destroy(gameObject);
    }
}
