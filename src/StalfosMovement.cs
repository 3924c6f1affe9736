using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StalfosMovement : MonoBehaviour
{
    public float maxDistance = float.PositiveInfinity;
    private SpriteRenderer myRenderer;

    private void Awake(){
        myRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnEnable(){
        StartCoroutine(Flip());
    }

    /// <summary>
    /// Children are released only when the Stalfos was disabled because its health reached zero,
    /// not when it was merely disabled.
    /// </summary>
    private void OnDisable(){
        if(GetComponent<HasHealth>().getHealth() <= 0){
            //detach child before this script is destroyed
            this.gameObject.transform.DetachChildren();
        }
    }

    // Flip for a Stalfos' left-right bone thrusts
    // Sets between primary and flipped sprite every 0.1 seconds
    IEnumerator Flip(){
        // Toggles flipX every 0.1 seconds, so one full back and forth takes 0.2 seconds.
        while(true){
            if(!myRenderer.flipX){
                myRenderer.flipX = true;
            }else{
                myRenderer.flipX = false;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
