using System.Collections.Generic;

namespace TimeManagerEngine
{
	// Actions delayed on game time (paused with the game) or gui time; AppTimer counts them down each frame.
	public static class Schedule
	{
		class DelayedAction
		{
			public System.Action action;
			public float remaining;
			public bool onGameTime;
		}

		static List<DelayedAction> actions = new List<DelayedAction>();

		public static void Action(System.Action action, float delay, bool onGameTime = true)
		{
			actions.Add(new DelayedAction { action = action, remaining = delay, onGameTime = onGameTime });
		}

		// Cancels every pending call of the action.
		public static void RemoveAction(System.Action action)
		{
			actions.RemoveAll(a => a.action == action);
		}

		internal static void Tick(float gameDTime, float guiDTime)
		{
			var due = new List<DelayedAction>();
			foreach (var a in actions)
			{
				a.remaining -= a.onGameTime ? gameDTime : guiDTime;
				if (a.remaining <= 0f)
				{
					due.Add(a);
				}
			}

			foreach (var a in due)
			{
				if (!actions.Remove(a))
				{
					continue;
				}
				// an action of an object destroyed meanwhile is dropped
				var owner = a.action.Target as UnityEngine.Object;
				if (a.action.Target is UnityEngine.Object && owner == null)
				{
					continue;
				}
				a.action();
			}
		}

		internal static void Clear()
		{
			actions.Clear();
		}
	}
}
