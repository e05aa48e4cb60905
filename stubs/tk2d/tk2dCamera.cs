// Stand-in for 2D Toolkit's tk2dCamera: a native resolution (1024x768); renders nothing.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public Vector2 NativeResolution
	{
		get { return new Vector2(1024f, 768f); }
	}
}
