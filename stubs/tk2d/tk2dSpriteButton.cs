// Stand-in for the studio's tk2dSpriteButton (a button sprite with states); in kDisabled its tk2dUIItem does not click.
using UnityEngine;

public class tk2dSpriteButton : MonoBehaviour
{
	// The game names the states both ways (Normal/Pressed for the mute buttons, kNormal/kDisabled elsewhere).
	public enum eButtonState
	{
		Normal,
		Pressed,
		kNormal,
		kDisabled
	}

	[SerializeField] eButtonState buttonState = eButtonState.kNormal;

	public eButtonState ButtonState
	{
		get { return buttonState; }
		set { buttonState = value; }
	}
}
