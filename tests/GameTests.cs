/*
 * Plays the game through a scripted host and checks what each scene and command leaves behind.
 * Each test first clears the static game state and saved preferences, then loads a scene and sends
 * text commands through Host.Execute: click, enter, exit, wait, key and show. It then checks
 * object activity, components, positions and saved preferences. Printed captures console output so
 * that messages such as "interstitial" or "no contact" can be checked. Timed steps are bracketed
 * by two waits, one just before the expected moment and one just after it, so each check pins a
 * delay from both sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the start's own scenes and commands.</summary>
public class GameTests
{
	/// <summary>
	/// Resets every static value the tests read back, so a value such as SelectedMode or a slowed
	/// time scale left by an earlier test cannot leak into the next one.
	/// </summary>
	static void Reset()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.loadedLevelName = Application.openedURL = null;
		Application.quitAsked = false;
		GameplayScript.isGameStarted = false;
	}

	/// <summary>Opens a scene as level selection leaves it: mode 1, with the given level chosen.</summary>
	static void Open(string scene, int level = 1)
	{
		// Reset must come first, because its DeleteAll would otherwise wipe the preferences set
		// below; those preferences are then in place before the scene is loaded.
		Reset();
		PlayerPrefs.SetInt("SelectedMode", 1);
		// The key is "CurrentLevel" followed by the mode number, so with mode 1 it becomes
		// CurrentLevel1; with mode 2 LevelSelection fills CurrentLevel2.
		PlayerPrefs.SetInt("CurrentLevel1", level);
		PlayerPrefs.SetInt("LevelValue", level);
		Host.Load(scene);
	}

	/// <summary>
	/// Commands run in the given order, and each one sees the state the previous ones left.
	/// </summary>
	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Host.Execute(line);
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter only while the commands run and restores it in finally,
	/// so a throwing command does not leave later output going into this writer.
	/// </summary>
	static string Printed(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Do(lines);
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static GameObject O(string name) => Host.Named(name);

	/// <summary>
	/// activeInHierarchy means an object whose parent is inactive also counts as inactive.
	/// </summary>
	static bool Active(string name) => O(name).activeInHierarchy;

	static T Get<T>(string name) => O(name).GetComponent<T>();

	/// <summary>
	/// Each axis is compared after rounding to three decimal places, which absorbs float error from
	/// the scene's arithmetic.
	/// </summary>
	static void AssertAt(string name, float x, float y, float z)
	{
		Vector3 position = O(name).transform.position;
		Assert.Equal(x, position.x, 3);
		Assert.Equal(y, position.y, 3);
		Assert.Equal(z, position.z, 3);
	}

	/// <summary>
	/// Locks 1 to open must be hidden and the rest shown; for example, open 3 means Lock1 to Lock3
	/// are inactive and Lock4 to Lock10 are active.
	/// </summary>
	static void AssertLocks(int open)
	{
		for (int i = 1; i <= 10; i++)
			Assert.Equal(i > open, Active("Lock" + i));
	}

	[Fact]
	public void MainMenuStartHidesTheDialogsAndShowsTheButtons()
	{
		Reset();
		// The time scale is slowed before loading so the final check shows that opening the main
		// menu restores it to 1.
		Time.timeScale = 0.5f;
		Host.Load("MainMenu");
		Assert.False(Active("RateUsDialog"));
		Assert.False(Active("ExitDialog"));
		Assert.True(Active("MainMenuButtons"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlayShowsLevelSelectionAndBackLeavesTheModes()
	{
		Open("MainMenu");
		O("ModeSelection").SetActive(true); // as its menu button does in the editor
		O("MainMenuButtons").SetActive(false);
		Do("click MainMenu BackButtonClicked");
		Assert.False(Active("ModeSelection"));
		Assert.True(Active("MainMenuButtons"));
		// Mode 3 is saved first so the check below shows that Play itself resets the mode to 1.
		PlayerPrefs.SetInt("SelectedMode", 3);
		Do("click MainMenu PlayButtonClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode"));
		Assert.True(Active("LevelSelectionPanel"));
		Assert.False(Active("MainMenuPanel"));
	}

	[Theory]
	[InlineData("FreeModeClicked", 1)]
	[InlineData("TimeTrialModeClicked", 2)]
	[InlineData("ArcadeModeClicked", 3)]
	public void ModesSetTheModeAndLoadLevelSelection(string button, int mode)
	{
		Open("MainMenu");
		Do("click MainMenu " + button);
		Assert.Equal(mode, PlayerPrefs.GetInt("SelectedMode"));
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.True(Active("LevelSelectionPanel"));
	}

	[Fact]
	public void RateDialogLikeStoresTheRatingAndOpensTheStoreLaterCloses()
	{
		Open("MainMenu");
		Do("click MainMenu ShowRateDialog");
		Assert.True(Active("RateUsDialog"));
		Assert.False(Active("MainMenuButtons"));
		Do("click MainMenu LikeButtonClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Assert.StartsWith("market://details?id=", Application.openedURL);
		Assert.False(Active("RateUsDialog"));
		// Later must close the dialog and bring the menu buttons back, unlike Like, whose check
		// covers only the dialog.
		Do("click MainMenu ShowRateDialog", "click MainMenu LaterButtonClicked");
		Assert.False(Active("RateUsDialog"));
		Assert.True(Active("MainMenuButtons"));
	}

	[Fact]
	public void ExitDialogAsksForAnAdNoGoesBackAndYesQuits()
	{
		Open("MainMenu");
		Assert.Contains("interstitial", Printed("key Escape"));
		Assert.True(Active("ExitDialog"));
		Assert.False(Active("MainMenuButtons"));
		Do("click MainMenu NoButtonClicked");
		Assert.False(Active("ExitDialog"));
		Assert.True(Active("MainMenuButtons"));
		// The quit button only reopens the exit dialog; quitAsked stays false until Yes is
		// clicked.
		Assert.Contains("interstitial", Printed("click MainMenu QuitButtonClicked"));
		Assert.True(Active("ExitDialog"));
		Assert.False(Application.quitAsked);
		Do("click MainMenu YesButtonClicked");
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void MoreAppsOpensTheStoreSearch()
	{
		Open("MainMenu");
		Do("click MainMenu MoreAppsButtonClicked");
		Assert.StartsWith("market://search?q=", Application.openedURL);
	}

	[Fact]
	public void LevelSelectionOpensTheSavedNumberOfLevels()
	{
		Reset();
		PlayerPrefs.SetInt("SelectedMode", 2);
		// With mode 2 and a saved count of 3, locks 1 to 3 open and CurrentLevel2 takes that
		// count.
		PlayerPrefs.SetInt("totalLevels2", 3);
		Host.Load("LevelSelection");
		AssertLocks(3);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel2"));
		// After Reset no count is saved, and exactly one level opens.
		Reset();
		Host.Load("LevelSelection");
		AssertLocks(1);
	}

	[Fact]
	public void LevelButtonLoadsItsLevelAndBackShowsTheMainMenu()
	{
		Open("LevelSelection");
		// The button's argument 3 stores level 4, so the saved level is the argument plus one.
		Host.Command("click", "LevelSelectionPanel", "LevelButtonClicked", "3");
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel1"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelValue"));
		Assert.True(Get<Image>("Loading").enabled);
		Assert.Equal("Level4", Application.loadedLevelName);
		// One frame lets Level4 start, so its helicopter becomes active.
		Host.Frame();
		Assert.True(Active("craneHelicopter"));
		Open("LevelSelection");
		Do("click LevelSelectionPanel BackButtonClicked");
		Assert.True(Active("MainMenuPanel"));
		Assert.False(Active("LevelSelectionPanel"));
	}

	[Fact]
	public void EnvironmentButtonKeepsTheChoiceAndBackReturnsToTheMenu()
	{
		Open("MainMenu");
		Do("click EnvironmentSelection EnvironmentButtonClicked 2");
		// The chosen environment is kept in a static field, not in the preferences.
		Assert.Equal(2, GameConstants.enviormentNo);
		Assert.Equal("BusSelection", Application.loadedLevelName);
		Open("MainMenu");
		Do("click EnvironmentSelection BackButtonClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void ObjectiveOkShowsTheButtonsAndTheWalkingPlayerOnLevelOneOnly(int level, bool walking)
	{
		Open("Level" + level, level);
		Assert.False(Active("PauseButton"));
		Do("click ObjectiveDialog OkButtonClicked");
		Assert.True(Active("PauseButton"));
		Assert.True(Active("ExitCarButton"));
		Assert.False(Active("MainCamera"));
		Assert.False(Active("ObjectiveDialog"));
		// Only level 1 brings out the walking player; on level 2 ThirdPerson stays hidden.
		Assert.Equal(walking, Active("ThirdPerson"));
	}

	[Fact]
	public void WalkingPlayerGetsTheStartButtonAndStartsTheCar()
	{
		Open("Level1");
		// The start button appears only while the walking player stands in the start point, and
		// leaving hides it again.
		Do("click ObjectiveDialog OkButtonClicked", "enter EngineStartPoint ThirdPerson");
		Assert.True(Active("EnginStartButton"));
		Do("exit EngineStartPoint ThirdPerson");
		Assert.False(Active("EnginStartButton"));
		Do("click EngineStartPoint StartEngin");
		Assert.False(Active("ThirdPerson"));
		Assert.True(Active("MainCamera"));
		Assert.True(Active("PauseButton"));
		Assert.True(GameplayScript.isGameStarted);
		Assert.Same(O("FirstCar").transform, Get<SmoothFollow>("MiniMapCam").target);
		// Starting the engine removes the start point, which show reports as gone.
		Assert.Contains("EngineStartPoint: gone", Printed("show EngineStartPoint"));
	}

	[Fact]
	public void StartEnginOnABusLevelOpensTheFinalStop()
	{
		Open("Level2", 2);
		Do("click EngineStartPoint StartEngin");
		Assert.Same(O("Bus").transform, Get<SmoothFollow>("MiniMapCam").target);
		Assert.True(Active("FinalPosition"));
	}

	[Fact]
	public void StartEnginOnAHelicopterLevelSetsTheHelicopterOffTwoSecondsLater()
	{
		Open("Level4", 4);
		Do("click EngineStartPoint StartEngin");
		Assert.False(Active("Vehicle Manager"));
		Assert.Equal(25, Get<VehicleCameraController>("MainCamera").smoothFollowSettings.distance);
		Assert.Same(O("craneHelicopter").transform, Get<SmoothFollow>("MiniMapCam").target);
		// The 1.9 and 0.2 second waits bracket the two-second delay before the helicopter's spline
		// movement is enabled.
		Do("wait 1.9");
		Assert.False(Get<splineMove>("craneHelicopter").enabled);
		Do("wait 0.2");
		Assert.True(Get<splineMove>("craneHelicopter").enabled);
		Assert.True(O("EngineStartPoint").isDestroyed);
	}

	[Fact]
	public void OddLevelHandsOverToTheOtherCarWhenTheMeterIsFull()
	{
		Open("Level3", 3);
		// Before the engine starts, the hand-over trigger reports no contact.
		Assert.Contains("no contact", Printed("enter ControlChange SecondCar"));
		// The meter fills between 3.2 and 3.5 seconds after entry; at that point control, both
		// cameras and physics move to FirstCar, and the trigger is destroyed.
		Do("click EngineStartPoint StartEngin", "enter ControlChange SecondCar");
		Assert.True(Get<Rigidbody>("SecondCar").isKinematic);
		Do("wait 3.2");
		Assert.True(Active("ParkingImage"));
		Do("wait 0.3");
		Assert.False(Active("ParkingImage"));
		Assert.Same(O("FirstCar").transform, Get<VehicleCameraController>("MainCamera").target);
		Assert.Same(O("FirstCar").transform, Get<SmoothFollow>("MiniMapCam").target);
		Assert.Same(Get<VehicleController>("FirstCar"), Get<VehicleStandardInput>("Vehicle Manager").target);
		Assert.False(Get<Rigidbody>("FirstCar").isKinematic);
		Assert.True(O("ControlChange").isDestroyed);
		Assert.True(Active("FinalPosition"));
	}

	[Fact]
	public void EvenLevelDoesNotHandOver()
	{
		Open("Level2", 2);
		Get<BoxCollider>("ControlChange").enabled = true; // reach the script's own level check
		Do("enter ControlChange FirstCar", "wait 4");
		Assert.False(Active("ParkingImage"));
		Assert.False(O("ControlChange").isDestroyed);
	}

	[Fact]
	public void BusParkedAtTheFinalStopTakesThePassengerAndCompletesTheLevel()
	{
		Open("Level2", 2);
		// The camera switch comes between 0.9 and 1.1 seconds; at that moment Bus3 is placed at
		// (50, 0, 80) and frozen.
		Do("click EngineStartPoint StartEngin", "enter FinalPosition Bus", "wait 0.9");
		Assert.True(Active("MainCamera"));
		Do("wait 0.2");
		Assert.False(Active("MainCamera"));
		Assert.True(Active("ParkingCamera"));
		Assert.False(Active("arrow"));
		AssertAt("Bus3", 50, 0, 80);
		Assert.True(Get<Rigidbody>("Bus3").isKinematic);
		// The characters hide 1.3 seconds later, and after a further 0.3 seconds the passenger
		// walks; only its entering the bus completes the level.
		Do("wait 1.3");
		Assert.False(Active("Characters"));
		Do("wait 0.3");
		Assert.True(Get<splineMove>("Passenger").enabled);
		Assert.True(Get<Animator>("Passenger").parameters["walk"]);
		Assert.False(Active("GameCompleteDialog"));
		Do("enter Passenger Bus");
		Assert.True(Active("GameCompleteDialog"));
	}

	[Fact]
	public void LeavingTheFinalStopEarlyResetsTheMeter()
	{
		Open("Level2", 2);
		// Leaving after 0.6 seconds empties and hides the meter. A new 0.6 second stay then leaves
		// the main camera on, even though 0.6 + 0.6 = 1.2 would pass the 1.1 second switch, so the
		// meter restarts from zero.
		Do("click EngineStartPoint StartEngin", "enter FinalPosition Bus", "wait 0.6", "exit FinalPosition Bus");
		Assert.Equal(0, Get<Image>("FinalParkingImage").fillAmount);
		Assert.False(Active("FinalParkingImage"));
		Do("enter FinalPosition Bus", "wait 0.6");
		Assert.True(Active("MainCamera"));
	}

	[Fact]
	public void LeavingTheCarForTheFineAndTheDanceCompletesTheLevel()
	{
		Open("Level5", 5);
		// Whichever bus is selected, all four buses are frozen once the player leaves the car.
		PlayerPrefs.SetInt("SelectedBus", 3);
		Do("click ExitCar ExitCarClicked");
		foreach (string bus in new[] { "Bus", "Bus2", "Bus3", "Bus4" })
			Assert.True(Get<Rigidbody>(bus).isKinematic);
		// The player is placed at (20, 0, 30), and the camera follows the player.
		AssertAt("ThirdPerson", 20, 0, 30);
		Assert.Same(O("ThirdPerson").transform, Get<VehicleCameraController>("MainCamera").target);
		Do("enter ChallanPosition ThirdPerson");
		Assert.True(Active("ChallanDialog"));
		// The dance dialog appears between 0.9 and 1.1 seconds after the fine dialog's Ok.
		Do("click ExitCar OkButtonclicked", "wait 0.9");
		Assert.False(Active("ChallanDialog"));
		Assert.False(Active("DanceDialog"));
		Do("wait 0.2");
		Assert.True(Active("DanceDialog"));
		// After Yes, the dancers appear within 1.1 seconds. The dialog comes between 1.1 + 16.7 =
		// 17.8 and 18.1 seconds.
		Do("click ExitCar DanceDialogYesButtonClicked", "wait 1.1");
		Assert.True(Active("FakePoliceMan"));
		Assert.True(Active("Harry"));
		Assert.False(Active("PlayerAnimator"));
		Do("wait 16.7");
		Assert.False(Active("GameCompleteDialog"));
		Do("wait 0.3");
		Assert.True(Active("GameCompleteDialog"));
	}

	[Fact]
	public void DecliningTheDanceCompletesTheLevelAfterTwoSeconds()
	{
		Open("Level5", 5);
		// Declining brings the dialog between 1.9 and 2.1 seconds and hides the pause button.
		Do("click ExitCar DanceDialogNoButtonClicked", "wait 1.9");
		Assert.False(Active("GameCompleteDialog"));
		Do("wait 0.2");
		Assert.True(Active("GameCompleteDialog"));
		Assert.False(Active("PauseButton"));
	}

	[Fact]
	public void WinningOpensTheNextLevelAndNextLoadsIt()
	{
		Open("Level3", 3);
		// A wait of 2.1 seconds passes the two-second completion delay before Next is clicked.
		Do("click ExitCar DanceDialogNoButtonClicked", "wait 2.1", "click GameCompleteDialog NextButtonClicked");
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelValue"));
		// Mode 1 is set again before LevelSelection loads; four open locks show that winning level
		// 3 unlocked level 4.
		PlayerPrefs.SetInt("SelectedMode", 1);
		Host.Load("LevelSelection");
		AssertLocks(4);
	}

	[Fact]
	public void UnlockingNeverLowersOrPassesTenAndHomeAndLastNextGoToTheMenu()
	{
		Open("Level2", 2);
		// With six levels already open, winning level 2 leaves the count at 6 rather than lowering
		// it.
		PlayerPrefs.SetInt("totalLevels1", 6);
		Do("click ExitCar DanceDialogNoButtonClicked", "wait 2.1");
		Assert.Equal(6, PlayerPrefs.GetInt("totalLevels1"));
		Assert.Contains("interstitial", Printed("click GameCompleteDialog HomeButtonClicked"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Open("Level10", 10);
		Do("click ExitCar DanceDialogNoButtonClicked", "wait 2.1");
		// Winning level 10 keeps the count at 10, and Next from there returns to the menu with
		// LevelValue set back to 1.
		Assert.Equal(10, PlayerPrefs.GetInt("totalLevels1"));
		Do("click GameCompleteDialog NextButtonClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelValue"));
	}

	[Fact]
	public void StuntFailSlowsTimeAndShowsGameOverOnce()
	{
		Open("Level1");
		// A second entry reports no contact, so the failure fires once.
		Do("enter StuntFail FirstCar");
		Assert.True(Get<Image>("FailedImage").enabled);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains("no contact", Printed("enter StuntFail FirstCar"));
		// The image stays through 2.9 seconds and is gone by 3.1 seconds, when the interstitial is
		// printed. The game over dialog follows between 3.5 and 3.7 seconds.
		Do("wait 2.9");
		Assert.True(Get<Image>("FailedImage").enabled);
		Assert.Contains("interstitial", Printed("wait 0.2"));
		Assert.False(Get<Image>("FailedImage").enabled);
		Do("wait 0.4");
		Assert.False(Active("GameOverDialog"));
		Do("wait 0.2");
		Assert.True(Active("GameOverDialog"));
	}

	[Fact]
	public void StopLinePausesTheTrafficCarAndStopsEveryWheelUntilItLeaves()
	{
		Open("Level1");
		// Waiting 1.1 seconds lets the traffic colliders turn on before the stop line is entered.
		Do("wait 1.1", "enter StopLine TrafficCar1");
		Assert.True(Get<splineMove>("TrafficCar1").paused);
		// TrafficCar2's wheel must hold still while TrafficCar1 waits at the line, and turn again
		// once it leaves.
		Quaternion otherWheel = O("TrafficCar2Wheel1").transform.rotation;
		Do("wait 0.2");
		Assert.Equal(otherWheel, O("TrafficCar2Wheel1").transform.rotation);
		Do("exit StopLine TrafficCar1");
		Assert.False(Get<splineMove>("TrafficCar1").paused);
		Assert.NotEqual(otherWheel, O("TrafficCar2Wheel1").transform.rotation);
	}

	[Fact]
	public void TrafficCollidersAreEnabledAfterOneSecond()
	{
		Open("Level1");
		Do("wait 0.9");
		// Before one second has passed, the stop line reports no contact because the traffic
		// colliders are still off.
		Assert.Contains("no contact", Printed("enter StopLine TrafficCar1"));
		Do("wait 0.2");
		Assert.True(Get<BoxCollider>("TrafficCar1").enabled);
		Assert.True(Get<BoxCollider>("TrafficCar2").enabled);
	}

	[Fact]
	public void FlameCyclesItsFourSprites()
	{
		Open("Level1");
		List<string> shown = new List<string>();
		// Only changes of the shown sprite are recorded, with "off" for a disabled image; over 15
		// frames the first seven states must be off, the four sprites in turn, then off and flame1
		// again.
		for (int frame = 0; frame < 15; frame++)
		{
			Image flame = Get<Image>("Flame");
			string now = flame.enabled ? flame.sprite.name : "off";
			if (shown.Count == 0 || shown[^1] != now)
				shown.Add(now);
			Host.Frame();
		}
		Assert.Equal(new[] { "off", "flame1", "flame2", "flame3", "flame4", "off", "flame1" }, shown.GetRange(0, 7));
	}

	[Fact]
	public void StuntCameraAndMarkerFollowTheCar()
	{
		Open("Level1");
		// With the car at (4, 0.5, 8), one frame moves the stunt camera to (2, 2.5, 2) and the
		// marker to (4, 2.8, 7).
		O("FirstCar").transform.position = new Vector3(4, 0.5f, 8);
		Host.Frame();
		AssertAt("StuntCamera", 2, 2.5f, 2);
		AssertAt("MarkerCube", 4, 2.8f, 7);
	}

	[Fact]
	public void MistypedCommandsAndMissingNamesAreReported()
	{
		Open("MainMenu");
		Assert.StartsWith("unknown command", Printed("jump"));
		// ModeSelection is inactive when MainMenu opens, so the click is reported as having no
		// active target.
		Assert.StartsWith("there is no active object named ModeSelection", Printed("click ModeSelection BackButtonClicked"));
		Assert.StartsWith("MainMenu has no button method Fly", Printed("click MainMenu Fly"));
		Assert.StartsWith("there is no key named Q", Printed("key Q"));
		Assert.StartsWith("there is no object named Nobody", Printed("show Nobody"));
	}
}
