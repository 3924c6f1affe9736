/*
 * Reacts to what the player touches: enemy, blade trap and hBoomerang contacts subtract the other
 * object's EnemyStats damage, freeze movement and open an invincibility window, and leaving a
 * Transition trigger starts a camera pan in the direction of current input. isInvincible gates
 * every damage path; iFrame clears it after flashing, while iFramePerma and iFrameOff let other
 * code set or clear it directly. Enemy hits also push the player away with an impulse, and
 * GameControl's godMode suppresses enemy and hBoomerang damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
    public HasHealth hasHealth;
    public ArrowKeyMovement movement;
    public Inventory inv;
    public bool isInvincible;
    /// <summary>
    /// Impulse strength for knockback; the direction from the enemy is normalized, so every enemy
    /// hit pushes with exactly this magnitude whatever the distance.
    /// </summary>
    private float force=80f;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Inventory assigned in the inspector with the one on this object.
        inv = GetComponent<Inventory>();
        isInvincible = false;
    }

    void OnCollisionEnter(Collision coll){
        // Collision path for solid enemies; the invincibility check comes first so one contact
        // cannot deal damage twice while the window is open.
        if(!isInvincible && coll.gameObject.CompareTag("Enemy")){
            if(!GameControl.instance.godMode){
                hasHealth.loseHealth(coll.gameObject.GetComponent<EnemyStats>().getDamage());
                movement.DisableControl();
                Vector3 objectToPlayer = (this.transform.position-coll.gameObject.transform.position).normalized;
                
                GetComponent<Rigidbody>().AddForce(objectToPlayer*force,ForceMode.Impulse);

                // Set before starting iFrame so the trigger and collision callbacks in the
                // following frames are ignored until the coroutine clears it.
                isInvincible=true;
                StartCoroutine(iFrame());
            }
        }
    }

    private void OnTriggerEnter(Collider other){
        if(!isInvincible && other.gameObject.CompareTag("Enemy")){
            if(!GameControl.instance.godMode){
                hasHealth.loseHealth(other.GetComponent<EnemyStats>().getDamage());
                movement.DisableControl();
                Vector3 objectToPlayer = (this.transform.position-other.transform.position).normalized;
                
                GetComponent<Rigidbody>().AddForce(objectToPlayer*force,ForceMode.Impulse);

                isInvincible=true;
                StartCoroutine(iFrame());
            }
        }else if(!isInvincible && other.gameObject.CompareTag("BladeTrap")){
            hasHealth.loseHealth(other.GetComponent<EnemyStats>().getDamage());
            movement.DisableControl();
            isInvincible=true;
            StartCoroutine(iFrame());
        }else if (!isInvincible && other.gameObject.CompareTag("hBoomerang") && !GameControl.instance.godMode){
            hasHealth.loseHealth(other.GetComponent<EnemyStats>().getDamage());
            movement.DisableControl();
            // Moves the player to a fixed offset from the main camera; with a camera at z -10 the
            // player ends at z 0.
            transform.position = Camera.main.transform.position + new Vector3(-5.5f, -1.5f, 10f);
            isInvincible=true;
            StartCoroutine(iFrame());
        }
    }

    //player touched the enemy and m_character damaged
    void OnTriggerStay(Collider other){
        // Repeats the entry checks each physics step while overlapping, so a player who stays
        // inside an enemy is hit again as soon as invincibility ends; this path does not move the
        // player on an hBoomerang hit.
        if(!isInvincible && other.gameObject.CompareTag("Enemy")){
            if(!GameControl.instance.godMode){
                hasHealth.loseHealth(other.GetComponent<EnemyStats>().getDamage());
                movement.DisableControl();
                Vector3 objectToPlayer = (this.transform.position-other.transform.position).normalized;
                GetComponent<Rigidbody>().AddForce(objectToPlayer*force,ForceMode.Impulse);

                isInvincible=true;
                StartCoroutine(iFrame());
            }
        }else if(!isInvincible && other.gameObject.CompareTag("BladeTrap")){
            hasHealth.loseHealth(other.GetComponent<EnemyStats>().getDamage());
            movement.DisableControl();
            isInvincible=true;
            StartCoroutine(iFrame());
        }else if (!isInvincible && other.gameObject.CompareTag("hBoomerang") && !GameControl.instance.godMode){
            hasHealth.loseHealth(other.GetComponent<EnemyStats>().getDamage());
            movement.DisableControl();
            isInvincible=true;
            StartCoroutine(iFrame());
        }
    }

    public void iFramePerma(){
        isInvincible = true;
    }

    public void iFrameOff(){
        isInvincible = false;
    }

    // Player invincible frames after being hurt
    private IEnumerator iFrame(){
        // Two red-white flashes of 0.1 s each keep control off for about 0.2 s; the eight later
        // flashes add 0.8 s, so invincibility lasts about 1 s in total.
        for (int frame = 0; frame < 2; frame++)
        {
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(0.05f);
            GetComponent<SpriteRenderer>().color = Color.white;
            yield return new WaitForSeconds(0.05f);
        } 

        movement.EnableControl();
        
        for (int frame = 0; frame < 8; frame++)
        {
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(0.05f);
            GetComponent<SpriteRenderer>().color = Color.white;
            yield return new WaitForSeconds(0.05f);
        } 
        isInvincible = false;
    }

    //detect room transitions
    void OnTriggerExit(Collider other){
        if(other.gameObject.CompareTag("Transition")){
            print("Room transition!");
            CameraController camera = Camera.main.GetComponent<CameraController>();
            ArrowKeyMovement move = GetComponent<ArrowKeyMovement>();
            // Horizontal input wins whenever x is nonzero; with no input at all, dir is (0,0) and
            // the Down branch is taken.
            Vector2 dir = move.GetInput();
            move.DisableControl();
            if(Mathf.Abs(dir.x) > 0){
                print("Moving horizontally\n");
                if(dir.x > 0){
                    //start camera movement coroutine
                    StartCoroutine(camera.TransitionCamera("Right"));

                }else{
                    print("Moving camera left\n");
                    StartCoroutine(camera.TransitionCamera("Left"));
                }

            }else{
                print("Moving vertically\n");
                if(dir.y > 0){
                    //start camera movement coroutine
                    StartCoroutine(camera.TransitionCamera("Up"));

                }else{
                     StartCoroutine(camera.TransitionCamera("Down"));
                }
            }

        }
    }
}
