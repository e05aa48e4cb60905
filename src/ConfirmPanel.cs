/*
 * Confirmation dialog that reads its texts and Yes/No callbacks from static GUIPanelsParams each
 * time it is shown, so callers must set them before opening it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class ConfirmPanel : wqWindowCustomClip
	{
		[SerializeField] private tk2dTextMesh textTitle;
		[SerializeField] private tk2dTextMesh textBody;

		protected override void OnStartShow()
		{
			textTitle.text = GUIPanelsParams.confirmTitle;
			textTitle.Commit();
			
			textBody.text = GUIPanelsParams.confirmBody;
			textBody.Commit();			
			base.OnStartShow();
		}
		
		public void OnButtonClick_Yes()
		{
			// Without a Yes callback, the button only closes this window through the main menu's
			// window manager.
			if(GUIPanelsParams.OnConfirmYes != null)
			{
				GUIPanelsParams.OnConfirmYes();
			}
			else
			{
				MainMenuManager.Instance.windowManager.HideWnd(this);
			}
		}

		public void OnButtonClick_No()
		{
			if(GUIPanelsParams.OnConfirmNo != null)
			{
				GUIPanelsParams.OnConfirmNo();
			}
			else
			{
				MainMenuManager.Instance.windowManager.HideWnd(this);
			}
		}
	}
}
