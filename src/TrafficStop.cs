using UnityEngine;

/// <summary>
/// On each traffic car: turns its wheels while the car is allowed to drive; carsstop stops and
/// restarts them at the stop line.
/// </summary>
public class TrafficStop : MonoBehaviour {

	public Transform[] wheels;
	public float speed = 360;

	private bool isRotating = true;

	void Update () {
		if (isRotating) {
			foreach (Transform wheel in wheels) {
				wheel.Rotate (speed * Time.deltaTime, 0, 0);
			}
		}
	}

	public void WheelRotationFalse(){
		isRotating = false;
	}

	public void WheelRotationTrue(){
		isRotating = true;
	}
}
