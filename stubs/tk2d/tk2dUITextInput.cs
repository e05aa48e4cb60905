// Stand-in for 2D Toolkit's tk2dUITextInput: the host types by setting Text.
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
	// Shown while Text is empty.
	public string emptyDisplayText = "";

	[SerializeField] string text = "";

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}
}
