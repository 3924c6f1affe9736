/*
 * Turns key presses into player attacks: the last direction key sets a facing, X strikes with the
 * sword, Z uses the selected off-hand item (bomb, boomerang or bow), and Space cycles that
 * selection while updating the off-hand image in GameControl's UI. The sword and arrow are placed
 * and aimed by the WeaponSpawn coroutine, bombs and boomerangs by their own methods, and
 * GameControl's spawned flags block a new one of each kind while set. No input is acted on while
 * movement control is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Weapons : MonoBehaviour
{
    enum orientations {up, left, down, right};
    enum offHands {none, bomb, boomerang, bow};
    /// <summary>
    /// Keeps its value when no direction key is held, so attacks go the way the player last faced;
    /// it starts as up, the first enum value.
    /// </summary>
    orientations orientation;
    /// <summary>
    /// Starts as none, so Z does nothing until Space has selected an item.
    /// </summary>
    offHands current_offHand;
    public HasHealth hasHealth;
    public GameObject swordPrefab;
    public GameObject arrowPrefab;
    public GameObject bombPrefab;
    public GameObject boomerangPrefab;
    public ArrowKeyMovement movement;
    public Inventory inventory;
    public float swordSpeed = 10f;

    //offhand sprites
    public Sprite bombSpr;
    public Sprite boomerangSpr;
    public Sprite bowSpr;

    //ui
    private Image offHandSprite;

    void Start(){
        offHandSprite = GameControl.instance.offHandUI.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if(movement.controlEnabled){
            // Horizontal is checked first, so a diagonal press faces left or right.
            if(Input.GetAxisRaw("Horizontal") > 0){
                orientation = orientations.right;
            }else if(Input.GetAxisRaw("Horizontal") < 0){
                orientation = orientations.left;
            }else if(Input.GetAxisRaw("Vertical") > 0){
                orientation = orientations.up;
            }else if(Input.GetAxisRaw("Vertical") < 0){
                orientation = orientations.down;
            }
        }

        //rotate offhand item (currently space)
        if(Input.GetKeyDown(KeyCode.Space) && movement.controlEnabled){
            rotate_offhand();
        }


        // No attack or item while control is disabled, like the facing and the Space key above.
        if(!movement.controlEnabled) return;

        // The branches form one chain: X is tested first, and only one action can start per frame.
        if (Input.GetKeyDown(KeyCode.X) && !GameControl.instance.swordSpawned)
        {
            StartCoroutine(WeaponSpawn(swordPrefab, true));
        }else if(Input.GetKeyDown(KeyCode.Z) && !GameControl.instance.bombSpawned && 
                    current_offHand == offHands.bomb && inventory.GetBombs() > 0)
        {
            // The bomb count is checked before placing and decreased after, so the last bomb can
            // still be placed.
            PlaceBomb();
            inventory.removeBomb();
        }else if(Input.GetKeyDown(KeyCode.Z) && !GameControl.instance.boomerangSpawned &&
                    current_offHand == offHands.boomerang){
            ThrowBoomerang();
        }
        else if (Input.GetKeyDown(KeyCode.Z) && !GameControl.instance.arrowSpawned &&
                    current_offHand == offHands.bow && inventory.GetRupees() > 0)
        {
            // Each arrow costs one rupee, so the bow cannot fire at zero rupees.
            StartCoroutine(WeaponSpawn(arrowPrefab, false));
            inventory.removeRupee(1); //remove 1 rupee after shooting (use a resource)
        }
    }

    //occurs when attack command is sent
    private IEnumerator WeaponSpawn(GameObject prefab, bool isSword)
    {
        Animator playerAnim = GameObject.Find("Player").GetComponent<Animator>();
        if(isSword){
            GameControl.instance.swordSpawned = true;
            playerAnim.SetBool("sword_strike", true);
        }
        
        movement.DisableControl();
        // Spawned as a child of this object, then shifted 0.7 units in the facing direction.
        GameObject weapon = Instantiate(prefab, transform);
        print("Spawned weapon at " + transform + "\n");
        Rigidbody rb = weapon.GetComponent<Rigidbody>();
        // Only a sword at full health becomes a projectile; a sword below full health gets no
        // velocity and stays beside the player as a short stab. Arrows always get velocity.
        bool isFullHealth = hasHealth.getHealth()==hasHealth.getMaxHealth();

        if (orientation == orientations.up)
        {
            // The unrotated weapon points left, so left uses 0 degrees, down 90, right 180 and up
            // 270.
            weapon.transform.rotation = Quaternion.Euler(new Vector3(0,0,270));
            weapon.transform.position += new Vector3(0, 0.7f, 0);
            if(isFullHealth||!isSword)
                rb.velocity = new Vector3(0, 1, 0)*swordSpeed;
            
        } else if (orientation == orientations.right)
        {
            weapon.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
            weapon.transform.position += new Vector3(0.7f, 0, 0);
            if(isFullHealth||!isSword)
                rb.velocity = new Vector3(1, 0, 0)*swordSpeed;
            
        } else if (orientation == orientations.down)
        {
            weapon.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
            weapon.transform.position += new Vector3(0, -0.7f, 0);
            if(isFullHealth||!isSword)
                rb.velocity = new Vector3(0, -1, 0)*swordSpeed;
        } else if (orientation == orientations.left)
        {
            weapon.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
            weapon.transform.position += new Vector3(-0.7f, 0, 0);
            if(isFullHealth||!isSword)
                rb.velocity = new Vector3(-1, 0, 0)*swordSpeed;
        }

        // The single & on two bools gives the same result as &&. A stab lasts 0.3 s, then the
        // sword is removed and swordSpawned cleared here; a launched sword keeps the flag set
        // until SwordStrike.OnDestroy clears it.
        if(!isFullHealth&isSword){
            yield return new WaitForSeconds(0.3f);
            Destroy(weapon);
            movement.EnableControl();
            GameControl.instance.swordSpawned = false;
        }else{
            movement.EnableControl();
            // The strike animation stays on for 2 seconds after a launch, although control comes
            // back right away; an arrow shot leaves it as it is.
            yield return new WaitForSeconds(2);
        }
        
        if(isSword)
            playerAnim.SetBool("sword_strike", false);
    }


    //drop bomb in front of player
    private void PlaceBomb(){
        // Set before spawning so further Z presses are refused while it stays set.
        GameControl.instance.bombSpawned = true;

        if (orientation == orientations.up)
        {
            // Bombs go one unit ahead of the player in the facing direction, unrotated.
            Instantiate(bombPrefab, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity);
            
        } else if (orientation == orientations.right)
        {
            Instantiate(bombPrefab, new Vector3(transform.position.x + 1, transform.position.y, transform.position.z), Quaternion.identity);
            
        } else if (orientation == orientations.down)
        {
            Instantiate(bombPrefab, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), Quaternion.identity);
        } else if (orientation == orientations.left)
        {
            Instantiate(bombPrefab, new Vector3(transform.position.x - 1, transform.position.y, transform.position.z), Quaternion.identity);
        }
    }

    //throw a boomerang
    private void ThrowBoomerang(){
        GameControl.instance.boomerangSpawned = true;

        if (orientation == orientations.up)
        {
            GameObject boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity);
            // The boomerang starts one unit ahead and is given a target seven units from the
            // player along the facing; a player at (2,3,0) facing up aims at (2,10,0).
            boomerang.GetComponent<boomerangBehavior>().initDestination(new Vector3(transform.position.x,transform.position.y + 7,transform.position.z));
        } else if (orientation == orientations.right)
        {
            GameObject boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x + 1, transform.position.y, transform.position.z), Quaternion.identity);
            boomerang.GetComponent<boomerangBehavior>().initDestination(new Vector3(transform.position.x + 7,transform.position.y,transform.position.z));
        } else if (orientation == orientations.down)
        {
            GameObject boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), Quaternion.identity);
            boomerang.GetComponent<boomerangBehavior>().initDestination(new Vector3(transform.position.x,transform.position.y - 7,transform.position.z));
        } else if (orientation == orientations.left)
        {
            GameObject boomerang = Instantiate(boomerangPrefab, new Vector3(transform.position.x - 1, transform.position.y, transform.position.z), Quaternion.identity);
            boomerang.GetComponent<boomerangBehavior>().initDestination(new Vector3(transform.position.x - 7,transform.position.y,transform.position.z));
        }
    }

    //rotate the current offhand available
    private void rotate_offhand(){
        // Selection order is bomb, boomerang, bow, wrapping round: each case tries the next item,
        // then the one after, and bombs count as available only while at least one is held. If
        // nothing else is available the current choice and image stay as they are, so a spent bomb
        // choice remains until Space finds another item.
        if(current_offHand == offHands.none){
            if(inventory.GetBombs() > 0){
                offHandSprite.sprite = bombSpr;
                current_offHand = offHands.bomb;
            }else if(GameControl.instance.hasBoomerang){
                offHandSprite.sprite = boomerangSpr;
                current_offHand = offHands.boomerang;
            }else if(GameControl.instance.hasBow){
                offHandSprite.sprite = bowSpr;
                current_offHand = offHands.bow;
            }
            
        }else if(current_offHand == offHands.bomb){
            if(GameControl.instance.hasBoomerang){
                offHandSprite.sprite = boomerangSpr;
                current_offHand = offHands.boomerang;
            }else if(GameControl.instance.hasBow){
                offHandSprite.sprite = bowSpr;
                current_offHand = offHands.bow;
            }
        }else if(current_offHand == offHands.boomerang){
            if(GameControl.instance.hasBow){
                offHandSprite.sprite = bowSpr;
                current_offHand = offHands.bow;
            }else if(inventory.GetBombs() > 0){
                offHandSprite.sprite = bombSpr;
                current_offHand = offHands.bomb;
            }
        }else if(current_offHand == offHands.bow){
            if(inventory.GetBombs() > 0){
                offHandSprite.sprite = bombSpr;
                current_offHand = offHands.bomb;
            }else if(GameControl.instance.hasBoomerang){
                offHandSprite.sprite = boomerangSpr;
                current_offHand = offHands.boomerang;
            }
        }
    }

}
