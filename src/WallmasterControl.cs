using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallmasterControl : MonoBehaviour
{
    private bool moving=false;
    private bool captured = false;
    //renderer for the WallMaster parent object
    private SpriteRenderer sr;

    void Start(){
        sr = gameObject.GetComponent<SpriteRenderer>();
        sr.enabled = false;
    }

    // Triggered when player is in range of wall master
    // Wall master performs rectangular movement until it captures the player
    void OnTriggerEnter(Collider other){
        // The moving and captured flags stop a second loop or capture from starting while one is
        // already running.
        if(!other.gameObject.CompareTag("Player") || captured || moving) return;

        moving = true;
        sr.enabled = true;

        StartCoroutine(rectangularMovement());
        
    }

    //Triggered when collision is active
    void OnCollisionStay(Collision collision){
        // Capture happens on the first contact frame while the two are touching, unless god mode
        // is on.
        if(captured || !collision.gameObject.CompareTag("Player") || GameControl.instance.godMode){
            return;
        }else{
            print("Captured!\n");
            captured = true;

            // disable player movement
            collision.gameObject.GetComponent<ArrowKeyMovement>().DisableControl();
            
            // capture the player
            StartCoroutine(followHands(collision, 1));
        }
    }

    // Performs a rectangular movement centered around the body of the enemy
    private IEnumerator rectangularMovement(){
        // start at bottom right point of the right hand side
        Vector3 bottomRightPoint = transform.position;

        // build the corners of the rectangle
        Vector3 topRightPoint = bottomRightPoint;
        // The rectangle is 2 scale units tall and 4 wide, extending in positive x. With a scale of
        // 1 it spans 4 by 2 units.
        topRightPoint.y += transform.localScale.y*2;
        Vector3 topLeftPoint = topRightPoint;
        topLeftPoint.x += transform.localScale.x*4;
        Vector3 bottomLeftPoint = bottomRightPoint;
        bottomLeftPoint.x += transform.localScale.x*4;

        float move_sec = 1.5f;
        print("Moving up");        
        // Each side takes 1.5 seconds and runs in order, for a 6 second loop that ends back at the
        // start point.
        yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform, bottomRightPoint, topRightPoint, move_sec));
        print("Moving left");
        yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform, topRightPoint, topLeftPoint, move_sec));        
        print("Moving down");
        yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform, topLeftPoint, bottomLeftPoint, move_sec));
        print("Moving right");
        yield return StartCoroutine(CoroutineUtils.MoveObjectOverTime(transform, bottomLeftPoint, bottomRightPoint, move_sec));
        moving = false;
        sr.enabled = false;
    }
    
    private IEnumerator followHands(Collision collision, float duration_sec){
        float initial_time = Time.time;
        float progress = (Time.time - initial_time)/duration_sec;

        // Holds the player at the hand's position for the full duration, then sends both the
        // player and the camera to fixed start positions.
        while(progress < 1){
            progress = (Time.time - initial_time)/duration_sec;
            collision.gameObject.transform.position = transform.position;
            yield return null;
        }
        collision.gameObject.transform.position = Vector3.zero;
        Camera.main.GetComponent<Transform>().position = new Vector3(0,5.5f,-10);
        
        collision.gameObject.GetComponent<ArrowKeyMovement>().EnableControl();
        captured = false;
    }
}
