using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	// The Loader scene's script: shows the logo a moment, then loads the scene the player goes to.
	public class Loader : MonoBehaviour
	{
		public GameObject logo;
		public float logoTime = 2f;

		IEnumerator Start()
		{
			if (logo != null)
			{
				logo.SetActive(true);
			}

			yield return new WaitForSeconds(logoTime);

			Application.LoadLevel(Player.I.NextScene);
		}
	}
}
