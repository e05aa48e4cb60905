// Stand-in for 2D Toolkit's tk2dUIProgressBar: keeps its Value (0..1); draws nothing.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent;

	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp(value, 0f, 1f); }
	}
}
