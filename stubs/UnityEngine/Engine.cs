// Headless host for the UnityEngine stand-in: scenes, the frame loop and the object registry (no Unity counterpart).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>Where Debug.Log lines go; the host may replace it.</summary>
		public static Action<string> LogSink = Console.WriteLine;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		static string pendingScene;
		static bool building;

		internal static int SceneIndex { get; private set; } = -1;
		internal static string SceneName { get; private set; } = "";

		/// <summary>True once Application.Quit was called.</summary>
		public static bool IsQuit { get; internal set; }

		public static void Log(string line)
		{
			LogSink?.Invoke(line);
		}

		#region Scenes

		/// <summary>The build index is the order of registration.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		/// <summary>Loads the first scene now.</summary>
		public static void Start(string firstScene)
		{
			LoadScene(firstScene);
		}

		internal static string SceneNameAt(int index)
		{
			return scenes[index].name;
		}

		/// <summary>The host registers every scene the scripts load.</summary>
		internal static void RequestScene(string name)
		{
			pendingScene = name;
		}

		/// <summary>Destroys the roots not kept by DontDestroyOnLoad, runs the builder, then wakes what it made in creation order.</summary>
		static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (Object.Alive(go) && go.transform.parentTransform == null && !go.keepOnLoad && !go.IsAsset)
				{
					DestroyGameObject(go);
				}
			}
			SceneIndex = scenes.FindIndex(s => s.name == name);
			SceneName = name;
			building = true;
			try
			{
				scenes[SceneIndex].build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (Object.Alive(go) && !go.IsAsset)
				{
					foreach (Component c in go.components.ToArray())
					{
						if (go.activeInHierarchy)
						{
							Wake(c);
						}
					}
				}
			}
		}

		#endregion

		#region Frame loop

		/// <summary>One frame: Start, Update, coroutines, animation/particles/audio, triggers, end of frame, Destroy, scene switch.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime;
			Time.now += FrameTime;
			Input.BeginFrame();

			RunStarts();
			foreach (Component c in AllComponents())
			{
				if (c.started && c.enableCalled && !c.isDestroyed)
				{
					c.EngineUpdate();
				}
			}
			RunCoroutines(false);
			foreach (Component c in AllComponents())
			{
				if (c.enableCalled && !c.isDestroyed)
				{
					c.EngineAdvance(FrameTime);
				}
			}
			Physics.UpdateTriggers();
			RunCoroutines(true);
			RunDestroys();

			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				Component[] batch = startQueue.ToArray();
				startQueue.Clear();
				foreach (Component c in batch)
				{
					if (!c.isDestroyed && !c.started && c.enableCalled)
					{
						c.started = true;
						c.EngineStart();
					}
				}
			}
		}

		static void RunDestroys()
		{
			var due = destroyQueue.FindAll(e => e.due <= Time.now + 1e-6);
			destroyQueue.RemoveAll(e => e.due <= Time.now + 1e-6);
			foreach (var entry in due)
			{
				DestroyNow(entry.obj);
			}
		}

		static List<Component> AllComponents()
		{
			var all = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.isDestroyed && !go.IsAsset)
				{
					all.AddRange(go.components);
				}
			}
			return all;
		}

		#endregion

		#region Registry

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>Every live scene GameObject (not prefabs), in creation order.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.isDestroyed && !go.IsAsset)
					{
						yield return go;
					}
				}
			}
		}

		/// <summary>Marks go and its hierarchy as an asset: never awoken, updated, found or destroyed by scene loads. Returns go.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isAsset = true;
			return go;
		}

		/// <summary>Objects and components of that type on active scene objects, in creation order.</summary>
		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in AllObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.isDestroyed)
					{
						yield return c;
					}
				}
			}
		}

		/// <summary>Tests: destroys every object, forgets prefabs, scenes, coroutines, time, quit flag and keys; reloads PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (Object.Alive(go) && go.transform.parentTransform == null && !go.IsAsset)
				{
					DestroyGameObject(go);
				}
			}
			foreach (GameObject go in objects)
			{
				go.isDestroyed = true;
				foreach (Component c in go.components)
				{
					c.isDestroyed = true;
				}
			}
			objects.Clear();
			scenes.Clear();
			startQueue.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			building = false;
			SceneIndex = -1;
			SceneName = "";
			IsQuit = false;
			Time.Reset();
			Input.Reset();
			Physics.ResetTriggers();
			PlayerPrefs.Load();
		}

		#endregion
	}
}
