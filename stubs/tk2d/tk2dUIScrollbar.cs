// Stand-in for 2D Toolkit's tk2dUIScrollbar: Value 0..1; a change raises OnScroll and sends SendMessageOnScrollMethodName.
using System;
using UnityEngine;

public class tk2dUIScrollbar : tk2dUIBaseItemControl
{
	// As tk2d: the up button scrolls towards 0, the down button towards 1.
	public tk2dUIItem upButton;
	public tk2dUIItem downButton;
	public float buttonUpDownScrollDistance = 0.1f;
	public string SendMessageOnScrollMethodName = "";

	[SerializeField] float value;

	public event Action<tk2dUIScrollbar> OnScroll;

	public float Value
	{
		get { return value; }
		set
		{
			float clamped = Mathf.Clamp(value, 0f, 1f);
			if (this.value != clamped)
			{
				this.value = clamped;
				if (OnScroll != null)
				{
					OnScroll(this);
				}
				DoSendMessage(SendMessageOnScrollMethodName, this);
			}
		}
	}

	void OnEnable()
	{
		if (upButton != null)
		{
			upButton.OnClick += ScrollUp;
		}
		if (downButton != null)
		{
			downButton.OnClick += ScrollDown;
		}
	}

	void OnDisable()
	{
		if (upButton != null)
		{
			upButton.OnClick -= ScrollUp;
		}
		if (downButton != null)
		{
			downButton.OnClick -= ScrollDown;
		}
	}

	void ScrollUp()
	{
		Value -= buttonUpDownScrollDistance;
	}

	void ScrollDown()
	{
		Value += buttonUpDownScrollDistance;
	}
}
