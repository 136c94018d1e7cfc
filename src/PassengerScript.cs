using UnityEngine;

/// <summary>
/// On the passenger at the final stop, who walks to the bus once the door opens; touching the parked
/// bus counts the passenger in, and FinalPositionScript completes the level at one passenger.
/// </summary>
public class PassengerScript : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag.Equals ("Player")) {
			FinalPositionScript.PassengerCount++;
		}
	}
}
