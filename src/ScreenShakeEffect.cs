using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance; //allows other scripts to call this script's function

    //determine if there is an instance of this script already created
    void Start(){
        // Only the first instance is kept. Destroy(this) removes only this component from any
        // duplicate.
        if(instance != null && instance != this){
            Destroy(this);
        }else{
            instance = this;
        }
    }

    //allows other scripts to call the screen shake effect method (when a sword is spawned or a bomb is placed)
    public static void Shake(float duration, float radius){
        // Throws if no instance has run Start yet.
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    //screenshake effect
    public IEnumerator ShakeEffect(float duration, float radius){
        // Uses localPosition, so the object should sit under a parent; the shake ends at the
        // parent's origin.
        for(float t = 0; t<duration; t+= Time.deltaTime){
            //produce a random offset on a sphere to determine the direction the camera shakes in 
            //(with the radius being the amount the camera moves by)
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }

        //reset position
        transform.localPosition = Vector3.zero;
    }
}
