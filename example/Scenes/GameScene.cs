using System;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		static void Game_temp()
		{
		}
	}
}
