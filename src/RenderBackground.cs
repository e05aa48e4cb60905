/*
 * Switches its own GameObject off each time the component is enabled.
 */
using UnityEngine;


namespace TimeManagerEngine
{
	public class RenderBackground : MonoBehaviour
	{
		public tk2dCamera mainCamera;
		
		public Transform quadTransform;
		
		public GameObject standaloneBackground;
		void OnEnable()
		{
			gameObject.SetActive(false);
		}
	}
}
