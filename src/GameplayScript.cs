using UnityEngine;

/// <summary>
/// Present in every level scene: shows and hides the gameplay buttons and the end-of-level dialogs.
/// </summary>
public class GameplayScript : MonoBehaviour {

	public static bool isGameStarted;
	public GameObject[] gamePlayButtons;
	public GameObject GameOverDialog;
	public GameObject GameCompleteDialog;

	public void ShowGameButtons(){
		foreach (GameObject go in gamePlayButtons) {
			go.SetActive (true);
		}
	}

	public void HideGameButtons(){
		foreach (GameObject go in gamePlayButtons) {
			go.SetActive (false);
		}
	}

	public void ShowGameOver(){
		HideGameButtons ();
		GameOverDialog.SetActive (true);
	}

	/// <summary>
	/// Winning level N opens level N + 1 of this mode in level selection, which reads the count of
	/// open levels from "totalLevels" + mode; there are ten levels.
	/// </summary>
	public void ShowGameComplete(){
		HideGameButtons ();
		GameCompleteDialog.SetActive (true);
		int mode = PlayerPrefs.GetInt ("SelectedMode");
		int unlocked = PlayerPrefs.GetInt ("CurrentLevel" + mode, 1) + 1;
		if (unlocked > 10) {
			unlocked = 10;
		}
		if (PlayerPrefs.GetInt ("totalLevels" + mode, 1) < unlocked) {
			PlayerPrefs.SetInt ("totalLevels" + mode, unlocked);
		}
	}
}
