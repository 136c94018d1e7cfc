/*
 * Handles leaving the vehicle and the ending sequence that follows a dialog. ExitCarClicked swaps
 * from driving to on-foot control and freezes all four car Rigidbodies, which CarKinematicFalse
 * releases again. OkButtonclicked closes the challan dialog and offers a dance one second later.
 * Either answer schedules GameplayScript.ShowGameComplete: 18 s later with the dance, 2 s without.
 */
using UnityEngine;

public class ExitCarScript : MonoBehaviour {


	public Transform playerPos1;
	public Transform playerPos2;
	public Transform playerPos3;
	public Transform playerPos4;
	public GameObject player;
	public GameObject joystick;
	public Rigidbody carKinematic1;
	public Rigidbody carKinematic2;
	public Rigidbody carKinematic3;
	public Rigidbody carKinematic4;
	public GameObject playerCom;
	public GameObject exitCarButton;
	public GameObject PlayerAnimator;
	public RuntimeAnimatorController DancerAnimator;
	public GameObject FakePoliceMan;
	public GameObject MyJoystick;
	public AudioSource GPsound;
	public AudioSource Dancesound;
	public GameObject DanceDialog;
	public GameObject speedmeter;

	void Start () {
	
	}
	

	public void ExitCarClicked () {

		speedmeter.SetActive (false);
		print ("Exit Car button Clicked");
		player.SetActive (true);
		joystick.SetActive (true);
		exitCarButton.SetActive (false);
		// Turning off followVelocity lets the camera follow the walking player by position rather
		// than by a vehicle's motion.
		FindObjectOfType<EVP.VehicleCameraController>().target = playerCom.transform;
		FindObjectOfType<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
		FindObjectOfType<GameplayScript>().HideGameButtons();
		carKinematic1.isKinematic = true;
		carKinematic2.isKinematic = true;
		carKinematic3.isKinematic = true;
		carKinematic4.isKinematic = true;

		// "SelectedBus" defaults to 1 when unset; a value outside 1 to 4 leaves the player where
		// it already was.
		int playerPosNumber = PlayerPrefs.GetInt ("SelectedBus", 1);

		if (playerPosNumber == 1) {

			player.transform.position = playerPos1.position;

		} else if (playerPosNumber == 2) {
		
			player.transform.position = playerPos2.position;


		} else if (playerPosNumber == 3) {

			player.transform.position = playerPos3.position;

		} else if (playerPosNumber == 4) {

			player.transform.position = playerPos4.position;

		}

	}


	public void CarKinematicFalse(){
		carKinematic1.isKinematic = false;
		carKinematic2.isKinematic = false;
		carKinematic3.isKinematic = false;
		carKinematic4.isKinematic = false;
	}

	public void OkButtonclicked(){

		FindObjectOfType<ChallanPositionScript>().DialougeBoxFalse();
		GPsound.enabled = false;
		Invoke ("ShowDancingDialog", 1f);
	}

	void ShowDancingDialog(){
		
		DanceDialog.SetActive (true);
	}


	public void DanceDialogYesButtonClicked(){

		// The completion timer starts before the one-second dance delay, so the complete screen
		// appears about 17 s after the dance begins.
		InvokeGameCompleteAfterDance ();
		DanceDialog.SetActive (false);
		Invoke ("StartDance", 1f);
	}


	public void DanceDialogNoButtonClicked(){
		InvokeGameCompleteWithoutDance ();
		DanceDialog.SetActive (false);

	}


	void StartDance(){
		Dancesound.enabled = true;

		// Harry is unparented before PlayerAnimator is deactivated below, so it stays active in
		// the scene instead of being hidden with its parent.
		PlayerAnimator.transform.Find ("Harry").parent = null;

		FakePoliceMan.SetActive (true);
		FakePoliceMan.transform.position = PlayerAnimator.transform.position;

		PlayerAnimator.SetActive (false);
	}

	public void InvokeGameCompleteAfterDance(){
		Invoke ("Gamecomplete", 18f);
	}

	public void InvokeGameCompleteWithoutDance(){
		Invoke ("Gamecomplete", 2f);
	}


	public void Gamecomplete(){

		FindObjectOfType<GameplayScript>().ShowGameComplete();
		
	}

}
