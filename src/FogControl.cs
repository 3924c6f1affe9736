using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FogControl : MonoBehaviour
{
    public float damageTimer = 5f;

    private Text fogText;
    private HasHealth playerHealth;

    // TIL that Coroutines use unity hooks and execute iteratively making them viable alternatives to Update when creating calls that need to take place over any interval of time
    private Coroutine damager;

    void Start()
    {
        playerHealth = GameObject.Find("Player").GetComponent<HasHealth>();
        fogText = GameObject.Find("FogText").GetComponent<Text>();
    }

    /// <summary>
    /// Does nothing if the fog never started. Stopping also clears the countdown text.
    /// </summary>
    public void disableFog() {
        if (damager == null)
            return;

        StopCoroutine(damager);
        fogText.text = "";
    }

    /// <summary>
    /// Each call replaces the running routine, so the countdown begins again from damageTimer.
    /// </summary>
    public void enableFog() {
        disableFog();
        damager = StartCoroutine(damageRoutine());
    }

    void OnTriggerEnter(Collider other)
    {
        // ignoring all collisions that are not with the player
        if (other.gameObject.CompareTag("Player"))
        {
            print("Player has entered fog");
            enableFog();
        }
    }

    void OnTriggerExit(Collider other)
    {
        // ignoring all collisions that are not with the player
        if (!other.gameObject.CompareTag("Player"))
            return;

        disableFog();
    }

    /// <summary>
    /// Every damageTimer seconds the player loses 1 health unless god mode is on. The text shows
    /// the rounded remaining seconds, e.g. 4.6 left shows "5".
    /// </summary>
    IEnumerator damageRoutine()
    {
        // animating the text damage timer being shown to the player constantly counting down
        while (true) {
            var initial_time = Time.time;
            float progress = Time.time - initial_time;
            while (progress < damageTimer) {
                progress = Time.time - initial_time;

                fogText.text = "FOG TIMER: " + Mathf.Round(damageTimer - progress).ToString();
                print(Mathf.Round(damageTimer - progress).ToString());
                yield return null;
            }

            if (!GameControl.instance.godMode)
                playerHealth.loseHealth(1f);
        }
    }
}
