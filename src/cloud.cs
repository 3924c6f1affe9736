using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short-lived effect that removes itself after one second.
/// </summary>
public class cloud : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(remove());
    }

    IEnumerator remove() {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
