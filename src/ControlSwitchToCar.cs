/*
 * Drives the hand-off between a walking character and a vehicle, and between two vehicles. Every
 * branch is chosen by the int stored under the PlayerPrefs key "LevelValue". A "thirdperson"
 * collider entering the trigger shows the EnginStart prompt. StartEngin then hides the character
 * and enables the main camera, and either destroys this object or, in levels 4, 8 and 10, starts
 * the HeliCopter coroutine. In levels 1, 3, 5, 7 and 9 a "sitcar" collider freezes one car and
 * sets isparked, after which Update fills ParkingImage and moves camera, minimap and input to the
 * other car. The isparked flag is the only state written at run time and shared between the
 * trigger handler and Update.
 */
using UnityEngine;
using System.Collections;
using EVP;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class ControlSwitchToCar : MonoBehaviour {
	
	/// <summary>
	/// The GameObject fields are used to activate objects and reach their Rigidbody, while firstCar
	/// and secondCar (VehicleController) become the camera, minimap and input targets.
	/// </summary>
	public GameObject first_car;
	public VehicleController secondCar;
	public VehicleController firstCar;
	public GameObject second_car;
	public GameObject third_person_character;
	public GameObject MainCamera;
	public GameObject EnginStart;
	public GameObject PauseButton;
	public GameObject FinalParkingPoint;

	public GameObject ParkingImage;

	/// <summary>
	/// Set by OnTriggerEnter when a "sitcar" collider arrives and cleared by Update once the fill
	/// completes; while it is true, further "sitcar" entries are ignored.
	/// </summary>
	private bool isparked;


	/// <summary>
	/// Only levels 1, 3, 5, 7 and 9 ever set isparked, so only they have a branch here; each frame
	/// while parked the fill grows and, once full, the car switch for the current level runs.
	/// </summary>
	void Update(){

		if (isparked) {
			// Adds 0.3 per second of frame time, so starting from an empty image about 1 / 0.3 ≈
			// 3.3 seconds pass before the switch.
			ParkingImage.GetComponent<Image> ().fillAmount = ParkingImage.GetComponent<Image> ().fillAmount + 0.3f * Time.deltaTime;
			// The test uses >= because a per-frame step rarely lands exactly on 1, and Image keeps
			// fillAmount within 0 to 1.
			if (ParkingImage.GetComponent<Image> ().fillAmount >= 1.0f) {
				// Each branch clears isparked, hides the image, and points the vehicle camera, the
				// "MiniMapCam" follower and the input component at one car. Levels 1 and 5 switch
				// to secondCar, after OnTriggerEnter froze first_car. Levels 3, 7 and 9 switch to
				// firstCar, after it froze second_car.
				if (PlayerPrefs.GetInt ("LevelValue") == 1) {
					isparked = false;
					ParkingImage.SetActive (false);

					FindObjectOfType<VehicleCameraController> ().target = secondCar.transform;
					GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = secondCar.transform;
					FindObjectOfType<VehicleStandardInput> ().target = secondCar;
					second_car.SetActive (true);
					FinalParkingPoint.SetActive (true);
					// Destroying this object ends the component, so neither the trigger nor Update
					// can start a second switch.
					Destroy (this.gameObject);
				} else if (PlayerPrefs.GetInt ("LevelValue") == 3) {
					isparked = false;
					ParkingImage.SetActive (false);

					FindObjectOfType<VehicleCameraController> ().target = firstCar.transform;
					GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = firstCar.transform;
					FindObjectOfType<VehicleStandardInput> ().target = firstCar;
					// Makes first_car's Rigidbody non-kinematic so physics moves it again now that
					// it is the driven car.
					first_car.GetComponent<Rigidbody> ().isKinematic = false;
					FinalParkingPoint.SetActive (true);
					Destroy (this.gameObject);

				} else if (PlayerPrefs.GetInt ("LevelValue") == 5) {
					isparked = false;
					ParkingImage.SetActive (false);

					FindObjectOfType<VehicleCameraController> ().target = secondCar.transform;
					GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = secondCar.transform;
					FindObjectOfType<VehicleStandardInput> ().target = secondCar;
					second_car.SetActive (true);
					second_car.GetComponent<Rigidbody> ().isKinematic = false;
					FinalParkingPoint.SetActive (true);
					Destroy (this.gameObject);

				} else if (PlayerPrefs.GetInt ("LevelValue") == 7) {
					isparked = false;
					ParkingImage.SetActive (false);

					FindObjectOfType<VehicleCameraController> ().target = firstCar.transform;
					GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = firstCar.transform;
					FindObjectOfType<VehicleStandardInput> ().target = firstCar;
					first_car.GetComponent<Rigidbody> ().isKinematic = false;
					FinalParkingPoint.SetActive (true);
					Destroy (this.gameObject);

				} else if (PlayerPrefs.GetInt ("LevelValue") == 9) {
					isparked = false;
					ParkingImage.SetActive (false);

					FindObjectOfType<VehicleCameraController> ().target = firstCar.transform;
					GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = firstCar.transform;
					FindObjectOfType<VehicleStandardInput> ().target = firstCar;
					first_car.GetComponent<Rigidbody> ().isKinematic = false;
					FinalParkingPoint.SetActive (true);
					Destroy (this.gameObject);
				}

			} 
		}

	}


	IEnumerator SecondCarChanger()
	{
		secondCar.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		Destroy (gameObject);

	}

	/// <summary>
	/// Any level from 1 to 10 shows the EnginStart prompt for a "thirdperson" collider. Odd levels
	/// also accept a "sitcar" collider, which makes first_car's or second_car's Rigidbody kinematic
	/// so it holds still while ParkingImage fills.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (PlayerPrefs.GetInt ("LevelValue") == 1) {

			// The !isparked test keeps a second "sitcar" entry from restarting a fill that is
			// already running.
			if (other.gameObject.tag.Equals ("sitcar") && !isparked) {
				first_car.GetComponent<Rigidbody> ().isKinematic = true;
				ParkingImage.SetActive (true);
				isparked = true;
			}
			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}

		}

		else if (PlayerPrefs.GetInt ("LevelValue") == 2) {

			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}

		}


		else if (PlayerPrefs.GetInt ("LevelValue") == 3) {


			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}

				else  if (other.gameObject.tag.Equals ("sitcar") && !isparked) {
					second_car.GetComponent<Rigidbody> ().isKinematic = true;
					ParkingImage.SetActive (true);
					isparked = true;
				}
			}



		else if (PlayerPrefs.GetInt ("LevelValue") == 4) {
			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}

		}


		else if (PlayerPrefs.GetInt ("LevelValue") == 5) {
			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}

				else if (other.gameObject.tag.Equals ("sitcar") && !isparked) {
					first_car.GetComponent<Rigidbody> ().isKinematic = true;
					ParkingImage.SetActive (true);
					isparked = true;
				}

			}



		else if (PlayerPrefs.GetInt ("LevelValue") == 6) {


			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}



		}else if (PlayerPrefs.GetInt ("LevelValue") == 7) {



			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}
				else  if (other.gameObject.tag.Equals ("sitcar") && !isparked) {

						second_car.GetComponent<Rigidbody> ().isKinematic = true;
						ParkingImage.SetActive (true);
						isparked = true;
				}


		

			}else if (PlayerPrefs.GetInt ("LevelValue") == 8) {
			if (other.gameObject.tag.Equals ("thirdperson")) {

				EnginStart.SetActive (true);
			}

		}else if (PlayerPrefs.GetInt ("LevelValue") == 9) {

			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}
                   else  if (other.gameObject.tag.Equals ("sitcar") && !isparked) {

						second_car.GetComponent<Rigidbody> ().isKinematic = true;
						ParkingImage.SetActive (true);
						isparked = true;

				}
		}else if (PlayerPrefs.GetInt ("LevelValue") == 10) {
			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (true);
			}
		}
		}



	/// <summary>
	/// Leaving the trigger hides the prompt: in level 1 only a "thirdperson" collider does so,
	/// while in levels 2 to 10 any collider leaving hides it.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (PlayerPrefs.GetInt ("LevelValue") == 1) {
			if (other.gameObject.tag.Equals ("thirdperson")) {
				EnginStart.SetActive (false);
			}
		} else if (PlayerPrefs.GetInt ("LevelValue") == 2) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 3) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 4) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 5) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 6) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 7) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 8) {
			EnginStart.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 9) {
			EnginStart.SetActive (false);
		}else if (PlayerPrefs.GetInt ("LevelValue") == 10) {
			EnginStart.SetActive (false);
		}
	

}


	/// <summary>
	/// Hides the prompt and character, sets the static GameplayScript.isGameStarted flag and
	/// enables MainCamera, then picks the minimap target and what to enable next for the level. Car
	/// levels destroy this object at the end; levels 4, 8 and 10 leave it alive for the HeliCopter
	/// coroutine.
	/// </summary>
	public void StartEngin(){
		if (PlayerPrefs.GetInt ("LevelValue") == 1) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			// Level 1 follows firstCar on the minimap, while levels 2 and 6 follow the object
			// named "Bus" and show FinalParkingPoint at once.
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = firstCar.transform;
			MainCamera.SetActive (true);
			print ("After Main Cam");
			Destroy (this.gameObject);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 2) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = GameObject.Find ("Bus").transform;
			FinalParkingPoint.SetActive (true);
			print ("After Main Cam");
			Destroy (this.gameObject);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 3) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = secondCar.transform;
			MainCamera.SetActive (true);
			// Levels 3, 5, 7 and 9 enable the BoxCollider on the object named "ControlChange".
			// They also make the driven car non-kinematic, the same car that OnTriggerEnter's
			// "sitcar" branch freezes in that level.
			GameObject.Find ("ControlChange").GetComponent<BoxCollider> ().enabled = true;
			second_car.GetComponent<Rigidbody> ().isKinematic = false;
			Destroy (this.gameObject);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 4) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			// Levels 4, 8 and 10 show only PauseButton instead of calling ShowGameButtons.
			PauseButton.SetActive (true);
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			// GameObject.Find only returns active objects, so "Vehicle Manager" must still be
			// active when this runs.
			GameObject.Find ("Vehicle Manager").SetActive (false);
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = GameObject.Find ("craneHelicopter").transform;
			// Pulls the vehicle camera back to a follow distance of 25 for the helicopter.
			MainCamera.GetComponent<VehicleCameraController> ().smoothFollowSettings.distance = 25;
			// The coroutine runs on this component, so the Destroy is left to it; destroying the
			// object here would stop the coroutine before the helicopter's splineMove is enabled.
			StartCoroutine (HeliCopter ());
		} else if (PlayerPrefs.GetInt ("LevelValue") == 5) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			first_car.GetComponent<Rigidbody> ().isKinematic = false;
			GameObject.Find ("ControlChange").GetComponent<BoxCollider> ().enabled = true;
			print ("Before MainCam");
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = firstCar.transform;
			print ("After Main Cam");
			Destroy (this.gameObject);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 6) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = GameObject.Find ("Bus").transform;
			FinalParkingPoint.SetActive (true);
			print ("After Main Cam");
			Destroy (this.gameObject);

		} else if (PlayerPrefs.GetInt ("LevelValue") == 7) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = secondCar.transform;
			GameObject.Find ("ControlChange").GetComponent<BoxCollider> ().enabled = true;
			second_car.GetComponent<Rigidbody> ().isKinematic = false;
			Destroy (this.gameObject);

		} else if (PlayerPrefs.GetInt ("LevelValue") == 8) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			PauseButton.SetActive (true);
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			GameObject.Find ("Vehicle Manager").SetActive (false);
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = GameObject.Find ("craneHelicopter").transform;
			MainCamera.GetComponent<VehicleCameraController> ().smoothFollowSettings.distance = 25;
			StartCoroutine (HeliCopter ());

		} else if (PlayerPrefs.GetInt ("LevelValue") == 9) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			FindObjectOfType<GameplayScript> ().ShowGameButtons ();
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = secondCar.transform;
			GameObject.Find ("ControlChange").GetComponent<BoxCollider> ().enabled = true;
			second_car.GetComponent<Rigidbody> ().isKinematic = false;
			Destroy (this.gameObject);
		} else if (PlayerPrefs.GetInt ("LevelValue") == 10) {
			EnginStart.SetActive (false);
			third_person_character.SetActive (false);
			PauseButton.SetActive (true);
			print ("Show Buttons");
			print ("Rigid Body");
			GameplayScript.isGameStarted = true;
			print ("Before MainCam");
			GameObject.Find ("Vehicle Manager").SetActive (false);
			MainCamera.SetActive (true);
			GameObject.Find ("MiniMapCam").GetComponent<SmoothFollow> ().target = GameObject.Find ("craneHelicopter").transform;
			MainCamera.GetComponent<VehicleCameraController> ().smoothFollowSettings.distance = 25;
			StartCoroutine (HeliCopter ());
		}

	}


	/// <summary>
	/// Waits two seconds of scaled time, enables splineMove on "craneHelicopter", then removes this
	/// object.
	/// </summary>
	IEnumerator HeliCopter()
	{
		yield return new WaitForSeconds (2);
		GameObject.Find ("craneHelicopter").GetComponent<SWS.splineMove> ().enabled = true;
		Destroy (gameObject);
	}
}
