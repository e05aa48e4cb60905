using System;
using UnityEngine;

namespace TimeManagerEngine
{
	// The game's clocks: game time runs at gameTimeScale (0 pauses the level), gui time always runs.
	public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
	{
		float timeScale = 1f;

		public event Action<float> event_GameTimeScaleChanged;

		public float gameTimeScale
		{
			get { return timeScale; }
			set
			{
				timeScale = value;
				if (event_GameTimeScaleChanged != null)
				{
					event_GameTimeScaleChanged(value);
				}
			}
		}

		// This frame's game time.
		public float gameDTime
		{
			get { return Time.deltaTime * timeScale; }
		}

		// This frame's gui time.
		public float guiDTime
		{
			get { return Time.deltaTime; }
		}

		void Update()
		{
			Schedule.Tick(gameDTime, guiDTime);
		}

		public override void DoDestroy()
		{
			Schedule.Clear();
			base.DoDestroy();
		}
	}
}
