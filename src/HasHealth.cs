/*
 * Tracks hit points for the player or for an enemy. Each hit plays a sound and starts a short red
 * flash, and further damage is ignored while it runs. At zero health or below, the player reloads
 * the current scene; any other object runs its item drop, if it has one, and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HasHealth : MonoBehaviour {
  public float maxHealth = 6;
  public float health;
  public AudioClip lostHPSound;
  private bool isInvincible = false;

  /// <summary>
  /// Awake runs before any Start, so health is already full when other components first read it.
  /// </summary>
  private void Awake () { health = maxHealth; }
  public float getHealth() {return health;}
  public float getMaxHealth() {return maxHealth;}
  public void gainHealth() {
    health = health + 1;
    if(health > maxHealth) {health = maxHealth;}
  }
  public void loseHealth (float amount) {
    if (isInvincible) {
      return;
    }
    health = health - amount;
    AudioSource.PlayClipAtPoint(lostHPSound, Camera.main.transform.position);
    // Only scenes named Zelda and Custom are reloaded; a player whose health reaches zero in any
    // other scene stays where it is.
    if (health <= 0) {
      if (GetComponent<itemDrop>()) {
        GetComponent<itemDrop> ().ItemDrop ();
      }
      if (this.gameObject.CompareTag ("Player")) {
        if (SceneManager.GetActiveScene().name == "Zelda") {
          SceneManager.LoadScene("Zelda");
        } else if (SceneManager.GetActiveScene().name == "Custom") {
          SceneManager.LoadScene("Custom");
        }
      } else {
        Destroy (this.gameObject);
      }
    }
    // Invincibility lasts until flashRed finishes: ten red-then-white cycles of 0.1 seconds each,
    // about one second in all.
    isInvincible = true;
    StartCoroutine (flashRed ());
  }

  IEnumerator flashRed () {
    for (int i = 0; i < 2; i++) {
      GetComponent<SpriteRenderer> ().color = Color.red;
      yield return new WaitForSeconds (0.05f);
      GetComponent<SpriteRenderer> ().color = Color.white;
      yield return new WaitForSeconds (0.05f);
    }
    for (int i = 0; i < 8; i++) {
      GetComponent<SpriteRenderer> ().color = Color.red;
      yield return new WaitForSeconds (0.05f);
      GetComponent<SpriteRenderer> ().color = Color.white;
      yield return new WaitForSeconds (0.05f);
    }
    isInvincible = false;
  }
}
