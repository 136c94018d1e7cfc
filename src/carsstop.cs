/*
 * When a collider tagged "trafficstop" enters this trigger, it pauses that collider's spline
 * movement and stops wheel rotation. On exit it resumes the spline and turns wheel rotation back
 * on.
 */
using SWS;
using UnityEngine;

public class carsstop : MonoBehaviour
{
	// Start is called before the first frame update
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("trafficstop")) {
			print("cars stop");
			other.GetComponent<splineMove>().Pause(0);
			print("traffic stop");
			// This acts on every TrafficStop in the scene, not only the one that entered.
			TrafficStop[] foundStops = FindObjectsOfType<TrafficStop>();
			foreach (TrafficStop stop in foundStops) {
				stop.WheelRotationFalse();
			}
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.CompareTag ("trafficstop")) {
			other.GetComponent<splineMove>().Resume();
			TrafficStop[] foundStops = FindObjectsOfType<TrafficStop>();
			foreach (TrafficStop stop in foundStops) {
				stop.WheelRotationTrue();
			}
		}
	}
}
