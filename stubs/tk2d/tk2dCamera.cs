// Stand-in for 2D Toolkit's tk2dCamera: a native resolution (1024x768 unless set); renders nothing.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 1024;
	public int nativeResolutionHeight = 768;

	static tk2dCamera inst;

	public static tk2dCamera Instance
	{
		get
		{
			if (inst == null)
			{
				inst = FindObjectOfType<tk2dCamera>();
			}
			return inst;
		}
	}

	public Vector2 NativeResolution
	{
		get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
	}

	void Awake()
	{
		if (inst == null)
		{
			inst = this;
		}
	}
}
