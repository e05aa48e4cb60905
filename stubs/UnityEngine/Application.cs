// Stand-in for UnityEngine.Application (scenes by the host's builders, paths, platform).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "TimeManagerEngine");

		/// <summary>A desktop player.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		/// <summary>Set by the host; PlayerPrefs live here.</summary>
		public static string persistentDataPath
		{
			get { return dataPath; }
			set
			{
				dataPath = value;
				PlayerPrefs.Load();
			}
		}

		[Obsolete("Use SceneManager.GetActiveScene().buildIndex")]
		public static int loadedLevel { get { return Engine.SceneIndex; } }

		[Obsolete("Use SceneManager.GetActiveScene().name")]
		public static string loadedLevelName { get { return Engine.SceneName; } }

		/// <summary>Switches at the end of the frame.</summary>
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(int index)
		{
			Engine.RequestScene(Engine.SceneNameAt(index));
		}

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		public static void Quit()
		{
			Engine.IsQuit = true;
		}
	}
}
