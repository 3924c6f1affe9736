using UnityEngine;

public class FogButton : MonoBehaviour
{
    public FogControl fog;

    /// <summary>
    /// Standing on the button pauses fog damage. Stepping off starts it again with a full
    /// countdown.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // ignoring all collisions that are not with the player
        if (!other.gameObject.CompareTag("Player"))
            return;

        fog.disableFog();
    }

    void OnTriggerExit(Collider other)
    {
        // ignoring all collisions that are not with the player
        if (!other.gameObject.CompareTag("Player"))
            return;

        fog.enableFog();
    }
}
