using System;
using UnityEngine;

namespace TimeManagerEngine
{
	// A window: plays its show and hide clips and calls the hooks around them.
	public class wqWindowCustomClip : wqCustomClip
	{
		public string showClipName = "Show";
		public string hideClipName = "Hide";

		// Activates the window, calls OnStartShow, plays the show clip (when animated), then calls OnFinishShow.
		public void Show(bool animated)
		{
			gameObject.SetActive(true);
			Stop();
			OnStartShow();
			if (animated)
			{
				Play(showClipName, OnFinishShow);
			}
			else
			{
				OnFinishShow();
			}
		}

		// Calls OnStartHide, plays the hide clip (when animated), then calls OnFinishHide and hidden.
		public void Hide(bool animated, Action hidden)
		{
			Stop();
			OnStartHide();
			Action finish = () =>
			{
				OnFinishHide();
				if (hidden != null)
				{
					hidden();
				}
			};
			if (animated)
			{
				Play(hideClipName, finish);
			}
			else
			{
				finish();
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

		protected virtual void OnFinishHide()
		{
		}
	}
}
