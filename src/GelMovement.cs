/*
 * Only stores a maxDistance value, default 1; no behaviour is defined here.
 */
using UnityEngine;

public class GelMovement : MonoBehaviour
{
    

    public float maxDistance = 1f;
}
