// Stand-in for priritor_Kit's PinchToZoomCamera2DTK (pinch-to-zoom for the tk2d camera): headless, it does nothing.
using UnityEngine;

namespace priritor_Kit
{
	public class PinchToZoomCamera2DTK : MonoBehaviour
	{
	}
}
