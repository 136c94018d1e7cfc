/*
 * Completion-screen buttons: both play the "buttonclick" sound and restore Time.timeScale to 1
 * before loading a scene.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {
	

	void Start () {
	
	}
	

	public void NextButtonClicked(){
		
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play();
		Time.timeScale = 1;
		int mode = PlayerPrefs.GetInt ("SelectedMode");
		// Progress is saved per mode under "CurrentLevel" plus the mode number, default 1; with
		// mode 2 at level 4 it saves 5, sets "LevelValue" to 5 and loads "Level5".
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel" + mode, 1);
		currentLevel++;
		PlayerPrefs.SetInt ("CurrentLevel" + mode, currentLevel);


		if (currentLevel <= 10) {
			print ("Current Level "+currentLevel);
			PlayerPrefs.SetInt ("LevelValue", currentLevel);
			Application.LoadLevel ("Level" + currentLevel);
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
