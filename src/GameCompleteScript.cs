using UnityEngine;

public class GameCompleteScript : MonoBehaviour {
	

	void Start () {
	
	}
	

	public void NextButtonClicked(){
		
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play();
		// Restores normal time, which the complete screen may have paused, before the next scene
		// loads.
		Time.timeScale = 1;
		int mode = PlayerPrefs.GetInt ("SelectedMode");
		// Progress is stored per mode; passing level 10 sends the player back to the main menu and
		// resets the level to 1.
		int currenlevel = PlayerPrefs.GetInt ("CurrentLevel" + mode, 1);
		currenlevel++;
		PlayerPrefs.SetInt ("CurrentLevel" + mode, currenlevel);


		if (currenlevel <= 10) {
			print ("Xurrent Level "+currenlevel);
			PlayerPrefs.SetInt ("LevelValue", currenlevel);
			Application.LoadLevel ("Level" + currenlevel);
		} else {
			PlayerPrefs.SetInt ("LevelValue", 1);
			Application.LoadLevel ("MainMenu");
		}
	}


	public void HomeButtonClicked(){
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play();
		Time.timeScale = 1;
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel ("MainMenu");
	}

}
