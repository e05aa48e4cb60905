// Stand-in for 2D Toolkit's tk2dSpriteAnimator: keeps its library; draws nothing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public bool playAutomatically;
}
