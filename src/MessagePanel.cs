/*
 * Message box that reads its title and body from static GUIPanelsParams on each show. OK runs
 * OnMessageOk if it is set, otherwise it closes the window.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MessagePanel : wqWindowCustomClip
	{
		[SerializeField] private tk2dTextMesh textTitle;
		[SerializeField] private tk2dTextMesh textBody;

		protected override void OnStartShow()
		{
			textTitle.text = GUIPanelsParams.messageTitle;
			textTitle.Commit();
			
			textBody.text = GUIPanelsParams.messageBody;
			textBody.Commit();
			
			base.OnStartShow();			
		}
		
		public void OnButtonClick_Ok()
		{
			if(GUIPanelsParams.OnMessageOk != null)
			{
				GUIPanelsParams.OnMessageOk();
			}
			else
			{
				MainMenuManager.Instance.windowManager.HideWnd(this);
			}
		}
	}
}
