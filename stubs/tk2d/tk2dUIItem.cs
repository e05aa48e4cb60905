// Stand-in for 2D Toolkit's tk2dUIItem (a clickable UI object): the host presses it with SimulateClick / SimulateHoverOver / SimulateHoverOut.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	#region Send-message fields

	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";

	#endregion

	#region Events

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnHoverOver;
	public event Action OnHoverOut;

	#endregion

	#region Host API

	// Whether a press reaches the item: it is alive and enabled, its object is active, its collider (if any) is on,
	// a tk2dSpriteButton on it is not kDisabled, and the tk2dUIManager (if any) is enabled.
	public bool IsClickable
	{
		get
		{
			if (this == null || !enabled || !gameObject.activeInHierarchy)
			{
				return false;
			}
			tk2dSpriteButton button = GetComponent<tk2dSpriteButton>();
			if (button != null && button.ButtonState == tk2dSpriteButton.eButtonState.kDisabled)
			{
				return false;
			}
			Collider itemCollider = GetComponent<Collider>();
			if (itemCollider != null && !itemCollider.enabled)
			{
				return false;
			}
			tk2dUIManager manager = tk2dUIManager.Instance__NoCreate;
			return manager == null || manager.enabled;
		}
	}

	// A press and release over the item: down, up, then click, each event followed by its send-message.
	public void SimulateClick()
	{
		if (!IsClickable)
		{
			return;
		}
		if (OnDown != null)
		{
			OnDown();
		}
		DoSendMessage(SendMessageOnDownMethodName);
		if (OnUp != null)
		{
			OnUp();
		}
		DoSendMessage(SendMessageOnUpMethodName);
		if (OnClick != null)
		{
			OnClick();
		}
		DoSendMessage(SendMessageOnClickMethodName);
	}

	public void SimulateHoverOver()
	{
		if (IsClickable && OnHoverOver != null)
		{
			OnHoverOver();
		}
	}

	public void SimulateHoverOut()
	{
		if (IsClickable && OnHoverOut != null)
		{
			OnHoverOut();
		}
	}

	#endregion

	// As tk2d: the item itself is the message's argument.
	void DoSendMessage(string methodName)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
		{
			sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}
