/*
 * Plays the button-click clip through one AudioSource, reached by other classes through the static
 * instance set in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SoundController : MonoBehaviour {
	public enum soundGame { buttonclick }
	public static SoundController instance;
	public AudioClip soundbuttonclick;
	public AudioSource au;
	void Awake () {
		instance = this;
	}
	
	public void PlaySound(soundGame currentSound){
		if (instance != null)
			switch(currentSound)
			{
				case soundGame.buttonclick:
					au.PlayOneShot(instance.soundbuttonclick);
				break;
			}
	} 
	
}
