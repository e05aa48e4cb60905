/*
 * Settings window where two toggle buttons act as a radio pair that chooses the game mode. Both
 * toggles stay in sync with Player.Instance.CurrentMode.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class ModePanel : wqWindowCustomClip
	{
		public tk2dUIToggleButton normalMode;
		public tk2dUIToggleButton relaxMode;
		
		public void OnMode_Toggle(tk2dUIToggleButton toggle)
		{
			// If both toggles are on, the other one was just switched on, so the clicked toggle's
			// mode wins. Clicking the already active toggle leaves the mode unchanged, and the
			// resync below turns that toggle back on.
			if(normalMode.IsOn && relaxMode.IsOn)
			{
				Player.Instance.CurrentMode = ( toggle == normalMode ) ? GameMode.Normal : GameMode.Relax;
			}
			
			this.normalMode.IsOn				= Player.Instance.CurrentMode == GameMode.Normal ? true : false;
			this.relaxMode.IsOn					= Player.Instance.CurrentMode == GameMode.Relax  ? true : false;
		}
				
		protected override void OnStartShow ()
		{

			this.normalMode.IsOn = Player.Instance.CurrentMode == GameMode.Normal ? true : false;
			this.relaxMode.IsOn = Player.Instance.CurrentMode == GameMode.Relax  ? true : false;

			base.OnStartShow ();
		}
		
		public void OnButtonOk_Clicked()
		{
			MainMenuManager.Instance.windowManager.ChangeWndTo("SettingsPanel");
		}
	}
}
