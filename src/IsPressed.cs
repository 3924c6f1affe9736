using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks whether a floor button is pressed. The player standing in its trigger presses it, and
/// ButtonPressed latches it so that leaving the trigger no longer releases it. ButtonUnpress clears
/// both flags.
/// </summary>
public class IsPressed : MonoBehaviour
{
	private bool activated = false;
	private bool ghosted = false;


	void OnTriggerEnter(Collider other)
	{
		 
		if(other.CompareTag("Player")){
			activated = true;
		}
	}


	void OnTriggerExit(Collider other)
	{
		if(ghosted==false && other.CompareTag("Player")){
			activated = false;
		}
		
	}

	public void ButtonPressed(){
		activated = true;
		ghosted = true;
	}

	public void ButtonUnpress(){
		activated = false;
		ghosted = false;
	}

	public bool pressed(){
		return activated;
	}


	/// <summary>
	/// After one second this releases the press but keeps the latch; WaitUnpress10 clears both
	/// after ten seconds.
	/// </summary>
	IEnumerator WaitUnpress1(){
      
      yield return new WaitForSeconds(1f);
      activated = false;
      
  }

  IEnumerator WaitUnpress10(){
      
      yield return new WaitForSeconds(10f);
      activated = false;
      ghosted = false;
  }

}
