// Stand-in for 2D Toolkit's tk2dSpriteAnimation (a library of sprite animation clips) and tk2dSpriteAnimationClip.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
}
