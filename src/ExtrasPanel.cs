/*
 * Window with cancel, music and art buttons. Cancel closes it through the shared single-window
 * manager; showing it adds nothing beyond the base class.
 */
using UnityEngine;


namespace TimeManagerEngine
{
	public class ExtrasPanel: wqWindowCustomClip 
	{

        [SerializeField]
        tk2dSpriteButton cancelButton;
        [SerializeField]
        tk2dSpriteButton extrasMusicButton;
        [SerializeField]
        tk2dSpriteButton extrasArtButton;

        protected override void OnStartShow()
        {
			base.OnStartShow();
            
        }

		public void	OnButtonCancel_Clicked()
		{
            // Closes this window through the same manager that opened it.
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
		}
	}
}
