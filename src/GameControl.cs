using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton: the first instance is kept, and any later copy destroys its own object in Awake.
/// </summary>
public class GameControl : MonoBehaviour {
    public static GameControl instance;

    public Inventory inventory;

    public bool godMode;

    public GameObject player;

    public bool swordSpawned;

    public bool bombSpawned;

    public bool boomerangSpawned;

    public bool arrowSpawned;

    public bool hasBow = false;
    public bool hasBoomerang = false;

    public ResetDelegate resetter;
    public Image[] offHandSprites;

    public GameObject mainHandUI;
    public GameObject offHandUI;

    void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        Screen.SetResolution(1024, 960, false);
    }

    /// <summary>
    /// Key 1 toggles god mode and sets the player's invulnerability frames on or off to match. Both
    /// on and off set rupees, bombs and keys to 99. Key 4 loads the "Custom" scene.
    /// </summary>
    void Update()
    {
        // adding god mode toggle for testing and debugging, not present in official Zelda versions
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            godMode = !godMode;
            PlayerStatus playerStatus = player.gameObject.GetComponent<PlayerStatus>();
            if (godMode) {
                playerStatus.iFramePerma();
            } else {
                playerStatus.iFrameOff();
            }

            Inventory invEntity = player.gameObject.GetComponent<Inventory>();
            invEntity.rupee_count = 99;
            invEntity.bomb_count = 99;
            invEntity.key_count = 99;
        } else if (Input.GetKeyDown(KeyCode.Alpha4)) {
            SceneManager.LoadScene("Custom");
        }
    }

    // added a function to categorically remove the need for draconian implementation logic given that reset is hardly the criterion that should be called when invoking a game action intended to foster communication between the camera and the enemies / controller
    public void objectReset() {
        // Returns early when nothing is subscribed, since invoking a null delegate would throw.
        if (resetter == null) 
            return;

        // invoke notification of reset
        resetter();
    }
}
