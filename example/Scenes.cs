// The scenes, built in code as the editor's scene files would hold them: for each scene that the game
// loads by name, the objects that its scripts look up or hold, with the scripts of src/ on them and
// their public fields set.
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Each object made here adds itself to Engine.objects through the GameObject constructor, so a
/// scene is built on top of whatever is still listed there; Host.Load calls Engine.Unload first.
/// </summary>
public static class Scenes
{
	public static bool Build(string scene)
	{
		// The names are checked in this order, so "LevelSelection" reaches Menu instead of the
		// level branch. For example, "Level7" gives Substring(5) "7" and then Level(7), while
		// "Level11" or plain "Level" fails the parse or the range and falls through to the false
		// return.
		if (scene == "MainMenu" || scene == "LevelSelection")
			Menu(scene == "LevelSelection");
		else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int level) && level >= 1 && level <= 10)
			Level(level);
		else
			return scene == "BusSelection"; // it holds no script of the game
		return true;
	}

	/// <summary>
	/// The tag is set before the parent, and the parent before SetActive. A root object gets a null
	/// parent, because parent?.transform is null.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.parent = parent?.transform;
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Returns the component, not the object; callers reach the object through .gameObject.
	/// AddComponent gives the component the object's name.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();

	/// <summary>
	/// Menu and every level both start with these two root objects.
	/// </summary>
	static void Shared()
	{
		Add<AudioSource>("buttonclick");
		Add<GoogleMobileAdsDemoScript>("AdsManager");
	}

	/// <summary>The main menu; the level selection scene is the same with its panel shown first.</summary>
	static void Menu(bool levelSelection)
	{
		Shared();
		// Exactly one of the two panels is active, which decides the panel shown first.
		GameObject mainMenuPanel = Make("MainMenuPanel", active: !levelSelection);
		GameObject levelSelectionPanel = Make("LevelSelectionPanel", active: levelSelection);
		MainMenuScriptNew menu = Add<MainMenuScriptNew>("MainMenu");
		menu.MainMenuPanel = mainMenuPanel;
		menu.LevelSelectionPanel = levelSelectionPanel;
		menu.MainMenuButtons = Make("MainMenuButtons", mainMenuPanel);
		// ModeSelection is inactive in itself, and also inactive in the hierarchy while
		// MainMenuPanel is.
		menu.ModeSelection = Make("ModeSelection", mainMenuPanel, false);
		menu.RateUsDialog = Make("RateUsDialog");
		menu.ExitDialog = Make("ExitDialog");
		// The script sits on the panel itself. Engine.Frame sends Awake and Start only to active
		// objects, so on MainMenu this script waits until the panel is shown.
		LevelSelectionScript levels = levelSelectionPanel.AddComponent<LevelSelectionScript>();
		levels.MainMenuPanel = mainMenuPanel;
		levels.LevelSelectionPanel = levelSelectionPanel;
		GameObject locks = Make("Locks", levelSelectionPanel);
		// Ten children, Lock1 to Lock10, one for each level.
		for (int i = 1; i <= 10; i++)
			Make("Lock" + i, locks);
		Add<Image>("Loading", levelSelectionPanel).enabled = false;
		Add<EnvironmentHandler>("EnvironmentSelection");
	}

	/// <summary>
	/// Every vehicle gets the same three components, so each can be found by tag, touched by a
	/// trigger or driven.
	/// </summary>
	static GameObject Vehicle(string name, string tag, Vector3 position, GameObject parent = null)
	{
		GameObject vehicle = Make(name, parent, tag: tag);
		vehicle.transform.position = position;
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<BoxCollider>();
		vehicle.AddComponent<VehicleController>();
		return vehicle;
	}

	static Image Meter(string name)
	{
		// The meter object starts inactive and empty. fillAmount clamps values to 0..1.
		Image meter = Add<Image>(name, active: false);
		meter.fillAmount = 0;
		return meter;
	}

	/// <summary>Levels 1 to 10: cars on 1, 3, 5, 7 and 9 (a handover between two cars), the bus on 2
	/// and 6, the helicopter on 4, 8 and 10.</summary>
	static void Level(int level)
	{
		Shared();
		// For level 5 this is false: SecondCar starts inactive and FirstCar is driven. For level 9
		// it is true and SecondCar is driven.
		bool secondCarFirst = level == 3 || level == 7 || level == 9;
		GameObject firstCar = Vehicle("FirstCar", "sitcar", new Vector3(0, 0, 10));
		GameObject secondCar = Vehicle("SecondCar", "sitcar", new Vector3(20, 0, 10));
		secondCar.SetActive(secondCarFirst);
		GameObject cars = Make("Cars");
		GameObject[] buses = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Gives Bus, Bus2, Bus3 and Bus4 at x 0, 10, 20 and 30, all under Cars. Only Bus is
			// active.
			buses[i] = Vehicle(i == 0 ? "Bus" : "Bus" + (i + 1), "Player", new Vector3(10 * i, 0, 30), cars);
			buses[i].SetActive(i == 0);
		}
		GameObject helicopter = Make("craneHelicopter");
		helicopter.AddComponent<splineMove>().enabled = false;

		// Level 6 picks Bus and level 8 the helicopter. The helicopter has no VehicleController,
		// so on levels 4, 8 and 10 the input's target below is none.
		GameObject driven = level == 2 || level == 6 ? buses[0] : level == 4 || level == 8 || level == 10 ? helicopter : secondCarFirst ? secondCar : firstCar;
		GameObject mainCamera = Make("MainCamera");
		mainCamera.AddComponent<VehicleCameraController>().target = driven.transform;
		GameObject parkingCamera = Make("ParkingCamera", active: false);
		Add<SmoothFollow>("MiniMapCam").target = driven.transform;
		Add<VehicleStandardInput>("Vehicle Manager").target = driven.GetComponent<VehicleController>();

		GameObject pauseButton = Make("PauseButton");
		GameObject exitCarButton = Make("ExitCarButton");
		// GameplayScript and ObjectiveDialogScript share this one array, so both show and hide the
		// same three objects.
		GameObject[] gameButtons = { pauseButton, exitCarButton, Make("Controls") };
		GameplayScript gameplay = Add<GameplayScript>("Gameplay");
		gameplay.gamePlayButtons = gameButtons;
		gameplay.GameOverDialog = Make("GameOverDialog", active: false);
		gameplay.GameCompleteDialog = Make("GameCompleteDialog", active: false);
		gameplay.GameCompleteDialog.AddComponent<GameCompleteScript>();

		// The tag matches the check in ChallanPositionScript. While ThirdPerson is inactive,
		// Host's enter command reports no contact for it.
		GameObject thirdPerson = Make("ThirdPerson", active: false, tag: "thirdperson");
		thirdPerson.AddComponent<BoxCollider>();
		ObjectiveDialogScript objective = Add<ObjectiveDialogScript>("ObjectiveDialog");
		objective.ObjectiveDialog = objective.gameObject;
		objective.ThirdPerson = thirdPerson;
		objective.MainCam = mainCamera;
		objective.gamePlayButtons = gameButtons;

		// The stop is inactive at first, together with its inactive Characters. The passenger
		// counts only when it touches a vehicle tagged "Player", which here means the buses.
		GameObject finalPosition = Make("FinalPosition", active: false);
		finalPosition.transform.position = new Vector3(50, 0, 80);
		finalPosition.AddComponent<BoxCollider>();
		Make("arrow", finalPosition);
		GameObject characters = Make("Characters", finalPosition, false);
		GameObject passenger = Make("Passenger", characters);
		passenger.AddComponent<BoxCollider>();
		passenger.AddComponent<splineMove>().enabled = false;
		passenger.AddComponent<Animator>();
		passenger.AddComponent<PassengerScript>();
		FinalPositionScript final = finalPosition.AddComponent<FinalPositionScript>();
		final.parkingImage = Meter("FinalParkingImage");
		final.MainCamera = mainCamera;
		final.ParkingCamera = parkingCamera;
		final.Buses = new GameObject[4];
		final.Characters = characters;

		// The engine-start point, and "ControlChange", where one car is handed over to the other.
		GameObject enginStart = Make("EnginStartButton", active: false);
		// Both points below share this one meter.
		GameObject parkingImage = Meter("ParkingImage").gameObject;
		foreach (string name in new[] { "EngineStartPoint", "ControlChange" })
		{
			GameObject point = Make(name);
			// EngineStartPoint can always be touched. ControlChange has an enabled collider only
			// on level 1; on level 3, for example, entering it prints "no contact".
			point.AddComponent<BoxCollider>().enabled = name == "EngineStartPoint" || level == 1;
			ControlSwitchToCar control = point.AddComponent<ControlSwitchToCar>();
			control.first_car = firstCar;
			control.firstCar = firstCar.GetComponent<VehicleController>();
			control.second_car = secondCar;
			control.secondCar = secondCar.GetComponent<VehicleController>();
			control.third_person_character = thirdPerson;
			control.MainCamera = mainCamera;
			control.EnginStart = enginStart;
			control.PauseButton = pauseButton;
			control.FinalParkingPoint = finalPosition;
			control.ParkingImage = parkingImage;
		}

		// Leaving the car for the traffic fine and the dance.
		GameObject playerAnimator = Make("PlayerAnimator");
		playerAnimator.AddComponent<Animator>();
		Make("Harry", playerAnimator);
		ExitCarScript exit = Add<ExitCarScript>("ExitCar");
		// The four entries follow the bus order, Bus to Bus4, for both the positions and the
		// bodies.
		exit.playerPos1 = buses[0].transform;
		exit.playerPos2 = buses[1].transform;
		exit.playerPos3 = buses[2].transform;
		exit.playerPos4 = buses[3].transform;
		exit.carKinematic1 = buses[0].GetComponent<Rigidbody>();
		exit.carKinematic2 = buses[1].GetComponent<Rigidbody>();
		exit.carKinematic3 = buses[2].GetComponent<Rigidbody>();
		exit.carKinematic4 = buses[3].GetComponent<Rigidbody>();
		exit.player = thirdPerson;
		exit.playerCom = thirdPerson;
		// Both fields hold the same inactive Joystick object.
		exit.joystick = exit.MyJoystick = Make("Joystick", active: false);
		exit.exitCarButton = exitCarButton;
		exit.PlayerAnimator = playerAnimator;
		// Show prints the controller by its name, "Dance".
		exit.DancerAnimator = new RuntimeAnimatorController { name = "Dance" };
		exit.FakePoliceMan = Make("FakePoliceMan", active: false);
		exit.GPsound = Add<AudioSource>("GPSound");
		exit.Dancesound = Add<AudioSource>("DanceSound");
		exit.Dancesound.enabled = false;
		exit.DanceDialog = Make("DanceDialog", active: false);
		exit.speedmeter = Make("Speedometer");
		GameObject challan = Make("ChallanPosition");
		challan.AddComponent<BoxCollider>();
		// The dialog starts inactive. ChallanPositionScript opens it when the thirdperson object
		// enters.
		challan.AddComponent<ChallanPositionScript>().DialougeBox = Make("ChallanDialog", active: false);

		GameObject stuntFail = Make("StuntFail");
		stuntFail.AddComponent<BoxCollider>();
		Image failedImage = Add<Image>("FailedImage");
		failedImage.enabled = false;
		stuntFail.AddComponent<StuntFailScript>().failedimage = failedImage;

		// Traffic: the stop line, and two traffic cars whose colliders wait for EnableTrafficColliders.
		GameObject stopLine = Make("StopLine");
		stopLine.AddComponent<BoxCollider>();
		stopLine.AddComponent<carsstop>();
		BoxCollider[] trafficColliders = new BoxCollider[2];
		for (int i = 0; i < 2; i++)
		{
			// The tag "trafficstop" is what the stop line's script can tell these cars apart by.
			GameObject trafficCar = Make("TrafficCar" + (i + 1), tag: "trafficstop");
			trafficCar.AddComponent<splineMove>();
			// With TrafficStop's speed of 360 and a 0.02 second step at timeScale 1, each wheel
			// turns 7.2 degrees each frame while rotation is on.
			trafficCar.AddComponent<TrafficStop>().wheels = new[] { Make(trafficCar.name + "Wheel1", trafficCar).transform, Make(trafficCar.name + "Wheel2", trafficCar).transform };
			trafficColliders[i] = trafficCar.AddComponent<BoxCollider>();
			// The colliders start disabled, so no contact with these cars is reported until
			// something enables them.
			trafficColliders[i].enabled = false;
		}
		Add<EnableTrafficColliders>("TrafficManager").trafficCars = trafficColliders;

		FlameAnimation flame = Add<FlameAnimation>("Flame");
		// The Image is on the same object as FlameAnimation and starts disabled.
		flame.Flame = flame.gameObject.AddComponent<Image>();
		flame.Flame.enabled = false;
		// The sprites exist only to be named, so that Show can print flame1 to flame4.
		flame.flame1 = new Sprite { name = "flame1" };
		flame.flame2 = new Sprite { name = "flame2" };
		flame.flame3 = new Sprite { name = "flame3" };
		flame.flame4 = new Sprite { name = "flame4" };
		Add<StuntCamPosition>("StuntCamera");
		Add<cubePoistion>("MarkerCube");
	}
}
