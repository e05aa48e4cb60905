// Stand-in for 2D Toolkit's tk2dUIBaseItemControl: the send-message target shared by its UI controls.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public GameObject sendMessageTarget;

	protected void DoSendMessage(string methodName, object param)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
		{
			sendMessageTarget.SendMessage(methodName, param, SendMessageOptions.RequireReceiver);
		}
	}
}
