/*
 * Runs the parking stop at the end of a level. While a "Player"-tagged collider stays in this
 * trigger, Update fills parkingImage. When it is full, ActivateParking snaps each bus onto this
 * spot, freezes it and swaps to ParkingCamera, and 1.5 s later the first character starts walking.
 * When the static PassengerCount equals 1, Update calls ShowGameComplete once.
 */
using UnityEngine;
using SWS;

public class FinalPositionScript : MonoBehaviour {
	

	bool isInParkingPosition;
	bool isReadyTostartParking;
	public UnityEngine.UI.Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject[] Buses;
	public static int PassengerCount;
	bool isPassengerIsInTheBus;

	public GameObject Characters;

	// Use this for initialization
	void Start () {
	
		GameObject cars = GameObject.Find ("Cars");

		// Needs Buses sized to at least 4 in the inspector and a "Cars" object with at least four
		// children; the first four children replace the inspector entries.
		for(int i = 0;i<4;i++){
			Buses [i] = cars.transform.GetChild (i).gameObject;
		}

		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	

	void Update(){

	
		// The fill rises by 1 per second, so from empty the player must stay about one second;
		// leaving resets it in OnTriggerExit.
		if (isInParkingPosition && parkingImage.fillAmount < 1.0f && !isReadyTostartParking) {
			parkingImage.fillAmount = parkingImage.fillAmount + Time.deltaTime;
		} else if(isInParkingPosition && !isReadyTostartParking){

			ActivateParking();

		}

		// isPassengerIsInTheBus guards DriveBusAgain so ShowGameComplete is requested only once
		// per loaded scene.
		if (PassengerCount == 1 && !isPassengerIsInTheBus) {
		
			DriveBusAgain();
		}

	}


	void DriveBusAgain(){
	
		isPassengerIsInTheBus = true;
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();

	}

	void ActivateParking(){

		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;

		foreach(GameObject bus in Buses){
		// Keeps each bus's own height and takes only this spot's x and z; a bus at (3, 0.5, 9)
		// with the spot at (10, 0, 20) lands at (10, 0.5, 20).
		bus.transform.position = new Vector3 (transform.position.x, bus.transform.position.y, transform.position.z);
		bus.transform.rotation = transform.rotation;
		bus.GetComponent<Rigidbody>().isKinematic = true;
		}
		MainCamera.SetActive (false);
		ParkingCamera.SetActive (true);
		transform.Find ("arrow").gameObject.SetActive (false);
		transform.GetChild (0).gameObject.SetActive (false);

		Invoke ("DoorOpenButtonClicked", 1.5f);

	}



	public void DoorOpenButtonClicked(){

		Characters.SetActive (true);
		// Looks up "Characters" among this object's children, separately from the Characters field
		// activated above.
		GameObject characterGroup = transform.Find ("Characters").gameObject;
		characterGroup.transform.GetChild (0).GetComponent<splineMove> ().enabled = true;
		characterGroup.transform.GetChild (0).GetComponent<Animator> ().SetBool ("walk", true);

	}

	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals ("Player")) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
		}
	}


	void OnTriggerExit(Collider other) {
		if (other.tag.Equals ("Player")) {
			isInParkingPosition = false;
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive (false);
		}
	}

}
