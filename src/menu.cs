using UnityEngine;
using UnityEngine.UI;

public class menu : MonoBehaviour {

	public Image musicButton;
	public Sprite musicOn;
	public Sprite musicOff;

	/// <summary>
	/// Music 0 is on and 1 is off, as Timer.tootgleAudio reads it.
	/// </summary>
	public void updateSprites(){
		if(PlayerPrefs.GetInt("Music") == 0){
			musicButton.sprite = musicOn;
		}
		else{
			musicButton.sprite = musicOff;
		}
	}
}
