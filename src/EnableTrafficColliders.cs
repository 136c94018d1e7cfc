/*
 * One second after Start, enables every BoxCollider listed in trafficCars.
 */
using UnityEngine;

public class EnableTrafficColliders : MonoBehaviour {
	
	public BoxCollider[] trafficCars;

	void Start () {

		Invoke ("EnableBoxCollidersOfTrafficCars", 1.0f);

	}


	void Update () {
	
	}

	void EnableBoxCollidersOfTrafficCars()		{
		
		foreach(BoxCollider box in trafficCars)		{
			box.enabled = true;
		}
	}
}
