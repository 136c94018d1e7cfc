using UnityEngine;

/// <summary>
/// Trigger on the walking player's way after leaving the car: reaching it shows the traffic fine.
/// </summary>
public class ChallanPositionScript : MonoBehaviour {

	public GameObject DialougeBox;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag.Equals ("thirdperson")) {
			DialougeBox.SetActive (true);
		}
	}

	public void DialougeBoxFalse(){
		DialougeBox.SetActive (false);
	}
}
