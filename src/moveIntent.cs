/*
 * Holds per-enemy movement flags for moving, calculated, stunned and allowed to move, which other
 * scripts query and set. It also zeroes the rigidbody velocity when movement ends, a stun starts,
 * or movement is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class moveIntent : MonoBehaviour
{
    [SerializeField]
    private bool moving;
    [SerializeField]
    private bool calculated;
    [SerializeField]
    private bool stunned;
    [SerializeField]
    private bool canMove = true;

    public bool isMoving()
    {
        return moving;
    }

    public void startMovement()
    {
        moving = true;
    }

    public void endMovement()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        moving = false;
    }

    public bool isCalculated()
    {
        return calculated;
    }

    public void startCalculation()
    {
        calculated = true;
    }

    public void endCalculation()
    {
        calculated = false;
    }

    /// <summary>
    /// Stops the enemy at once. After one second stunWait clears the stun and resets both moving
    /// and calculated, so the movement logic starts fresh.
    /// </summary>
    public void stun()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        stunned = true;
        StartCoroutine(stunWait());
    }

    public IEnumerator stunWait()
    {
        yield return new WaitForSeconds(1f);
        stunned = false;
        endMovement();
        endCalculation();
    }

    public bool isStunned()
    {
        return stunned;
    }

    public bool allowMovement()
    {
        return canMove;
    }

    public void enableMovement()
    {
        canMove = true;
    }

    public void disableMovement()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        canMove = false;
    }
}
