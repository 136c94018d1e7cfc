/*
 * Holds the level's objective dialog. When the player confirms it, the code turns on the gameplay
 * buttons, sets the time scale to 1 and disables the main camera object, and for level 1 only it
 * enables the third-person object.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

    public GameObject ObjectiveDialog;
    public GameObject ThirdPerson;
	public GameObject MainCam;
	public GameObject[] gamePlayButtons;
    // Use this for initialization
    void Awake() {
    }
	void Start () {
        // Game buttons are hidden through GameplayScript at start and stay hidden until
        // OkButtonClicked enables the gamePlayButtons list.
        FindObjectOfType<GameplayScript>().HideGameButtons();
	}

    public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }

    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }

    public void OkButtonClicked()
    {
		foreach (GameObject go in gamePlayButtons) {
			go.SetActive(true);
		}

        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		MainCam.SetActive (false);
		print ("Loaded Level is =" + PlayerPrefs.GetInt ("LevelValue"));
        // LevelValue is the one-based level written by the level selection, so only the first
        // level turns on ThirdPerson.
        if (PlayerPrefs.GetInt("LevelValue") == 1)
        {
            ThirdPerson.SetActive(true);
        }
        HideObjectiveDialog();
    }

}
