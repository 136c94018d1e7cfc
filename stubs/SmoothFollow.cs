// Stand-in for the standard assets' SmoothFollow camera script: the minimap camera is not moved here;
// it only holds its target.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
	}
}
