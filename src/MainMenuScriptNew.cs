/*
 * Drives the main menu by showing the button group or one of the rate, exit and mode-selection
 * panels in its place. It records the chosen game mode in PlayerPrefs under SelectedMode, then
 * either swaps to the level-selection panel in this scene or loads the LevelSelection scene. The
 * Escape key and the quit button both open the exit dialog, which first shows an ad; Yes then
 * quits and No restores the buttons. Most handlers find an object named buttonclick and play its
 * AudioSource, so that object must exist in the scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour {

    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    public GameObject ModeSelection;
    public GameObject MainMenuPanel;
    public GameObject LevelSelectionPanel;
	// Use this for initialization
    void Awake() {
       
    }
	void Start () {
        Time.timeScale = 1;
        // Unity Ads is initialized at start, before ShowExitDialog can query
        // Advertisement.IsReady.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
	}

    public void BackButtonClicked()
    {
        ModeSelection.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void PlayButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // Play always uses mode 1 and stays in this scene, switching panels instead of loading
        // LevelSelection; LevelSelectionScript.Start reads this key when its panel becomes active.
        PlayerPrefs.SetInt("SelectedMode", 1);
        print("SelectedMode ="+PlayerPrefs.GetInt("SelectedMode"));
        LevelSelectionPanel.SetActive(true);
        MainMenuPanel.SetActive(false);
    }

    public void FreeModeClicked()
    {
        PlayerPrefs.SetInt("SelectedMode", 1);
       
        Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
    }

    public void TimeTrialModeClicked()
    {
        // The mode numbers 1, 2 and 3 become the suffix of per-mode keys such as totalLevels and
        // CurrentLevel, which the level selection reads.
        PlayerPrefs.SetInt("SelectedMode", 2);
        Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
    }

    public void ArcadeModeClicked()
    {
        PlayerPrefs.SetInt("SelectedMode", 3);
       
        Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
    }

	// Update is called once per frame
	void Update () {
        // Escape is polled each frame; Unity reports the Android back button as Escape, so either
        // one opens the exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
	
	}

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void LikeButtonClicked()
    {
        // AlreadyRated is set to 1 before the store page opens; this class never reads the flag
        // itself.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("market://details?id=com.example.police.cargo.plane.cars.transport");
    }    

    public void LaterButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void ShowExitDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // An ad is shown each time the exit dialog opens: Unity Ads when one is loaded, otherwise
        // ShowInterstitial on the first GoogleMobileAdsDemoScript found.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);
    }

    public void YesButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
        // Application.Quit is ignored in the editor and closes the app in a player build.
        Application.Quit();
        
    }

    public void NoButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);

    }

    public void QuitButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
        ShowExitDialog();
    }

    public void MoreAppsButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play(); 
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
}
