using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//script for launching sword and having it act as a projectile
public class SwordStrike : MonoBehaviour
{

    public AudioClip swordHitSound; //sound for when the sword hits the environment
    public AudioClip swordLaunchSound; //sound for when the sword was launched
    public GameObject swordExplosionPrefab;
    public float explosionSpeed=5f;
    public bool isSword = false;
    private HasHealth playerHealth; //player health script
    /// <summary>
    /// Only a launched sword splits into explosion projectiles when it is destroyed.
    /// </summary>
    private bool isLaunched;
    // Start is called before the first frame update
    void Start()
    {
        playerHealth = GameObject.Find("Player").GetComponent<HasHealth>();

        //determine if the sword should be launched 
        if(playerHealth.getHealth() == playerHealth.getMaxHealth() && isSword){
            AudioSource.PlayClipAtPoint(swordLaunchSound, Camera.main.transform.position);
            isLaunched = true;

            //start flashing effect
            StartCoroutine(startFlashing());
        }else{
            //sound effect where sword hits wall
            AudioSource.PlayClipAtPoint(swordHitSound, Camera.main.transform.position);
        }
        
    }

    void OnDestroy(){
        // Clears the flag that Weapons checks, so the player can swing again once this sword is
        // gone.
        GameControl.instance.swordSpawned = false;
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Enemy")){
            Debug.Log("Sword made contact with enemy");
            other.gameObject.GetComponent<HasHealth>().loseHealth(1f);
            // Stops any movement the enemy has in progress before the knockback is applied.
            if (other.gameObject.GetComponent<moveIntent>()){
                other.gameObject.GetComponent<moveIntent>().endMovement();
                other.gameObject.GetComponent<moveIntent>().endCalculation();
            }
            
            // knockback effect
            if(!other.gameObject.GetComponent<AquaAttack>() && (!other.gameObject.GetComponent<KeeseMovement>())
                && (!other.gameObject.GetComponent<GoriyaMovement>() || !other.gameObject.GetComponent<GoriyaMovement>().boomerangSpawned)){
                    Vector3 knockDir = (other.gameObject.transform.position - transform.position).normalized;
                    other.gameObject.GetComponent<Rigidbody>().AddForce(knockDir*other.gameObject.GetComponent<LinearMovement>().force,ForceMode.Impulse);
                }
            

            destruction();
        }

    }



    private void destruction(){
        if(isLaunched){
                swordExplosion();
            }else{
                Destroy(this.gameObject);
            }
    }

    /// <summary>
    /// Any solid collision destroys the sword, whether it hits terrain or an enemy.
    /// </summary>
    void OnCollisionEnter(Collision other){
        //launched sword should destroy themselves immediately upon contact with terrain or enemy
        
        destruction();
           
        
    }

    // Sword flashing effect
    private IEnumerator startFlashing(){
        // Loops until the sword object is destroyed, which also stops the coroutine.
        while (true){
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(0.05f);
            GetComponent<SpriteRenderer>().color = Color.white;
            yield return new WaitForSeconds(0.05f);
        } 
    }

    //creates explosion that explodes appart and into ball
    private void swordExplosion(){
        GameObject ball_0 = Instantiate(swordExplosionPrefab, transform.position, Quaternion.identity);
        GameObject ball_1 = Instantiate(swordExplosionPrefab, transform.position, Quaternion.identity);
        GameObject ball_2 = Instantiate(swordExplosionPrefab, transform.position, Quaternion.identity);
        GameObject ball_3 = Instantiate(swordExplosionPrefab, transform.position, Quaternion.identity);

        print("Destroying sword");
        // Destroy takes effect at the end of the frame, so the four ball objects can still be set
        // up below.
        Destroy(this.gameObject);
        
        //rotate projectiles
        ball_1.transform.localScale = new Vector3(-1,1,0);
        ball_2.transform.localScale = new Vector3(-1,-1,0);
        ball_3.transform.localScale = new Vector3(1,-1,0);

        //velocity is radial
        ball_0.GetComponent<Rigidbody>().velocity = new Vector3(-1,1,0)*explosionSpeed;
        ball_1.GetComponent<Rigidbody>().velocity = new Vector3(1,1,0)*explosionSpeed;
        ball_3.GetComponent<Rigidbody>().velocity = new Vector3(-1,-1,0)*explosionSpeed;
        ball_2.GetComponent<Rigidbody>().velocity = new Vector3(1,-1,0)*explosionSpeed;
    } 
}
