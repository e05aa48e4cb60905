/*
 * Holds icon views and text meshes assigned in the inspector, with no logic of its own.
 */
using UnityEngine;

namespace TimeManagerEngine {
	public class NoResourcesPanel : MonoBehaviour {
		public GameIconView[] icon;
		public tk2dTextMesh[] textValue;
	}
}
