/*
 * EffectDefault playback plus the icon and text label that EffectResourcesGroup fills in.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectResource : EffectDefault
	{
		public GameIconView icon;
		public tk2dTextMesh value;
	}
}
