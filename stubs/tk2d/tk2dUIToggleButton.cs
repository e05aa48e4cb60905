// Stand-in for 2D Toolkit's tk2dUIToggleButton: a click on its tk2dUIItem flips IsOn and sends SendMessageOnToggleMethodName.
using UnityEngine;

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	public tk2dUIItem uiItem;
	public string SendMessageOnToggleMethodName = "";

	[SerializeField] bool isOn = true;

	// Setting it from code sends nothing, as in tk2d.
	public bool IsOn
	{
		get { return isOn; }
		set { isOn = value; }
	}

	void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick += ButtonToggle;
		}
	}

	void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick -= ButtonToggle;
		}
	}

	void ButtonToggle()
	{
		isOn = !isOn;
		DoSendMessage(SendMessageOnToggleMethodName, this);
	}
}
