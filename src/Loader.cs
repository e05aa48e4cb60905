using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	// The Loader scene's script: lets the logo show a moment, then loads the scene the player goes to.
	public class Loader : MonoBehaviour
	{
		const float LogoTime = 2f;

		IEnumerator Start()
		{
			yield return new WaitForSeconds(LogoTime);

			Application.LoadLevel(Player.I.NextScene);
		}
	}
}
