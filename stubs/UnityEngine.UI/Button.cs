// Stand-in for UnityEngine.UI.Button: onClick, and a click the host can simulate.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		/// <summary>Host: a click, as the pointer makes one (nothing unless interactable, enabled and active).</summary>
		public void SimulateClick()
		{
			if (IsInteractable())
			{
				m_OnClick.Invoke();
			}
		}
	}
}
