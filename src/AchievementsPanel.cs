/*
 * Hides the achievement description both when this window starts showing and when OK is pressed,
 * then asks the shared window manager to close the window.
 */
using UnityEngine;


namespace TimeManagerEngine
{
	public class AchievementsPanel : wqWindowCustomClip 
	{
		public AchievementDescription	achievementDescription;
		
        protected override void OnStartShow()
        {
			base.OnStartShow();

			achievementDescription.Hide();
		}

		public void	OnButtonOk_Clicked()
		{			
			if( Application.loadedLevelName.Equals( "MetaMap" ) )
			{
			}

			achievementDescription.Hide();
            // Description is hidden before the window itself is closed.
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
		}
	}
}
