// Stand-in for the EVP vehicle physics package: no vehicle is driven or followed here; the components
// only hold what the game's scripts point at a vehicle.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour { }

	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

		public record SmoothFollowSettings
		{
			public float distance = 10;
			public bool followVelocity = true;
		}
	}

	public class VehicleStandardInput : MonoBehaviour
	{
		public VehicleController target;
	}
}
