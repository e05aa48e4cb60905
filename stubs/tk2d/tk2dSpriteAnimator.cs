// Stand-in for 2D Toolkit's tk2dSpriteAnimator: remembers the clip it was told to play; draws nothing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public bool playAutomatically;

	// The clip last played from the library (null when the library has no such clip).
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }

	public void Play(string name)
	{
		CurrentClip = Library != null ? Library.GetClipByName(name) : null;
	}
}
