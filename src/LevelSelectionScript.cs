/*
 * Shows a ten-slot level grid in which levels up to the player's unlocked count are open, and
 * starts the chosen level. Start reads the unlocked count for the current mode from PlayerPrefs
 * and hides that many lock overlays. A level click stores the chosen level under the mode's
 * CurrentLevel key and under LevelValue, then loads the scene whose name is built from LevelValue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour {

    private GameObject[] locks;
    private int selectedLevel = 0;

    public GameObject MainMenuPanel;
    public GameObject LevelSelectionPanel;

    // Use this for initialization
    void Start () {
        int selectedMode = PlayerPrefs.GetInt("SelectedMode");
        Time.timeScale = 1;
        locks = new GameObject[10];
        // The unlocked count defaults to 1 when the key is absent, so a new player starts with the
        // first level open. For example, with 3 stored, selectedLevel becomes 2 and CurrentLevel
        // for the mode is set to 3.
        int total = PlayerPrefs.GetInt("totalLevels"+selectedMode, 1);
        selectedLevel = total - 1;
        PlayerPrefs.SetInt("CurrentLevel"+selectedMode, selectedLevel+1);

        GameObject go = GameObject.Find("Locks");
        // Assumes the object named Locks has at least ten children, one per level slot, in level
        // order.
        for (int i = 0; i < 10; i++)
        {
            locks[i] = go.transform.GetChild(i).gameObject;
        }
        // All ten locks are turned on first so that only the first total slots end up unlocked;
        // for example, total 3 hides locks 0 to 2 and leaves 3 to 9 shown. Total must not exceed
        // ten, the size of the array.
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }
        for (int i = 0; i < total; i++)
        {
            locks[i].SetActive(false);
        }
    }

    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
         

        int gameMode = PlayerPrefs.GetInt("SelectedMode");
        // Buttons pass a zero-based index that is stored one-based, so level 4 becomes 5,
        // LevelValue is 5, and the scene Level5 is loaded.
        PlayerPrefs.SetInt("CurrentLevel" + gameMode, level + 1);
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        int selectedLevel = PlayerPrefs.GetInt("CurrentLevel" + gameMode);
        PlayerPrefs.SetInt("LevelValue", selectedLevel);
        print("LevelValue = " + PlayerPrefs.GetInt("LevelValue"));
        print("Current Level is " + PlayerPrefs.GetInt("LevelValue"));
        Application.LoadLevel("Level"+PlayerPrefs.GetInt("LevelValue"));

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }

    public void SelectButtonClicked()
    {

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        MainMenuPanel.SetActive(true);
        LevelSelectionPanel.SetActive(false);
    }
}
