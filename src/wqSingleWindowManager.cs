using UnityEngine;

namespace TimeManagerEngine
{
	// The scene's window manager, reachable from any window.
	public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
	{
		[SerializeField] wqWindowManager windowManager;

		// The set manager, else the one on the same object.
		public wqWindowManager wndManager
		{
			get
			{
				if (windowManager == null)
				{
					windowManager = GetComponent<wqWindowManager>();
				}
				return windowManager;
			}
		}
	}
}
