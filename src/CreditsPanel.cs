/*
 * Credits window whose OK button swaps back to the settings panel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class CreditsPanel : wqWindowCustomClip
	{
		public void OnButtonOk_Clicked()
		{
			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel",true,Constants.SCREENS_CACHING,true);
		}		
	}
}
