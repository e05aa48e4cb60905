using System;

namespace TimeManagerEngine
{
	// A window: plays its show and hide clips and calls the hooks around them.
	public class wqWindowCustomClip : wqCustomClip
	{
		// Activates the window, calls OnStartShow, plays the show clip (when animated), then calls OnFinishShow.
		public void Show(bool animated)
		{
			gameObject.SetActive(true);
			Stop();
			OnStartShow();
			if (animated)
			{
				Play("Show", OnFinishShow);
			}
			else
			{
				OnFinishShow();
			}
		}

		// Calls OnStartHide, plays the hide clip (when animated), then calls hidden.
		public void Hide(bool animated, Action hidden)
		{
			Stop();
			OnStartHide();
			if (animated)
			{
				Play("Hide", hidden);
			}
			else
			{
				hidden();
			}
		}

		protected virtual void OnStartShow()
		{
		}

		protected virtual void OnFinishShow()
		{
		}

		protected virtual void OnStartHide()
		{
		}
	}
}
