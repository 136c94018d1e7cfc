// Stand-in for the SWS waypoint movement package: no path is followed here; a mover only keeps whether
// it is paused.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool paused;

		/// <summary>Pauses the mover; for a number of seconds above 0 it goes on by itself after them.</summary>
		public void Pause(float seconds)
		{
			paused = true;
			if (seconds > 0)
				Invoke("Resume", seconds);
		}

		public void Resume() => paused = false;
	}
}
