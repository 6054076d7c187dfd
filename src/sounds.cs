/*
 * Each call sets its clip on the object's one AudioSource and plays it.
 */
using UnityEngine;

public class sounds : MonoBehaviour {

	public AudioClip click;
	public AudioClip correct;
	public AudioClip wrong;

	public void Click(){
		Play (click);
	}

	public void Correct(){
		Play (correct);
	}

	public void Wrong(){
		Play (wrong);
	}

	void Play(AudioClip clip){
		AudioSource audio = GetComponent<AudioSource>();
		audio.clip = clip;
		audio.Play ();
	}
}
