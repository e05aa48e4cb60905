/*
 * Dismisses the start message and resumes play at time scale 1. It hides through the window
 * manager when there are open containers, and otherwise deactivates itself.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class StartMessage : wqWindowCustomClip 
	{
		public void OnButtonOk_Click()
		{
			if(!wqLocalSingletonBehaviour<GameGUIManager>.I.windowManager.isContainersEmpty())
			{
				wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
			}
			else
			{
				gameObject.SetActive(false);
				wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1f;
			}
		}

		/// <summary>
		/// Any hide path, not only the OK button, restores normal game speed.
		/// </summary>
		protected override void OnStartHide()
		{
			base.OnStartHide();
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1f;
		}

	}
}
