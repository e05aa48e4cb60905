// Stand-in for UnityEngine.Animator: states with clips (length, loop, events) and parameter transitions given by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[Serializable]
		internal class State
		{
			public string name;
			public float length;
			public bool loop;
			public AnimationEvent[] events;
		}

		[Serializable]
		internal class Transition
		{
			public string parameter;
			public string state;
		}

		const float NoClipLength = 1f;
		static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();

		[SerializeField]
		List<State> states = new List<State>();
		[SerializeField]
		List<Transition> transitions = new List<Transition>();

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string current;
		float time;
		int entered;

		public float speed { get; set; } = 1f;

		#region Host

		/// <summary>Host: a state's clip; the first one added is the default state, entered when the animator is enabled.</summary>
		public void AddClip(string stateName, float length, bool loop = false, params AnimationEvent[] events)
		{
			states.RemoveAll(s => s.name == stateName);
			var copy = new List<AnimationEvent>(events ?? new AnimationEvent[0]);
			copy.Sort((a, b) => a.time.CompareTo(b.time));
			states.Add(new State { name = stateName, length = length, loop = loop, events = copy.ToArray() });
			if (enableCalled && current == null)
			{
				EngineEnable();
			}
		}

		/// <summary>Host: SetTrigger(parameter) or SetBool(parameter, true) plays stateName.</summary>
		public void AddTransition(string parameter, string stateName)
		{
			transitions.Add(new Transition { parameter = parameter, state = stateName });
		}

		/// <summary>The name of the state playing, or null.</summary>
		public string CurrentState { get { return current; } }

		#endregion

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
			{
				h = (h ^ c) * 16777619;
			}
			int hash = (int)h;
			hashNames[hash] = name;
			return hash;
		}

		#region Play

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		/// <summary>Without a normalizedTime the state playing is not restarted. Ignored while the object is inactive.</summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (!go.activeInHierarchy || stateName == null)
			{
				return;
			}
			if (stateName.StartsWith("Base Layer."))
			{
				stateName = stateName.Substring("Base Layer.".Length);
			}
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (stateName == current)
				{
					return;
				}
				normalizedTime = 0f;
			}
			current = stateName;
			time = normalizedTime * Length(Find(stateName));
			entered++;
		}

		public void Play(int stateNameHash)
		{
			Play(stateNameHash, -1, float.NegativeInfinity);
		}

		/// <summary>By the full path hash ("Base Layer.name").</summary>
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			foreach (State s in states)
			{
				if (StringToHash("Base Layer." + s.name) == stateNameHash)
				{
					Play(s.name, layer, normalizedTime);
					return;
				}
			}
			if (hashNames.TryGetValue(stateNameHash, out string name))
			{
				Play(name, layer, normalizedTime);
			}
			else
			{
				Debug.LogWarning("Animator.GotoState: State could not be found");
			}
		}

		#endregion

		#region Parameters

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			if (value)
			{
				FollowTransition(name);
			}
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}

		public void SetTrigger(string name)
		{
			FollowTransition(name);
		}

		void FollowTransition(string parameter)
		{
			Transition t = transitions.Find(x => x.parameter == parameter);
			if (t != null)
			{
				Play(t.state, -1, 0f);
			}
		}

		#endregion

		/// <summary>An animator that has not played yet is in its default state, at its start.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (current == null)
			{
				return new AnimatorStateInfo(states.Count > 0 ? states[0].name : null, 0f);
			}
			return new AnimatorStateInfo(current, time / Length(Find(current)));
		}

		State Find(string name)
		{
			return name == null ? null : states.Find(s => s.name == name);
		}

		static float Length(State s)
		{
			return s != null && s.length > 0f ? s.length : NoClipLength;
		}

		#region Engine

		internal override void EngineEnable()
		{
			if (current == null && states.Count > 0)
			{
				current = states[0].name;
				time = 0f;
				entered++;
			}
		}

		/// <summary>As Unity: a disabled animator goes back to its default state and parameters.</summary>
		internal override void EngineDisable()
		{
			current = null;
			time = 0f;
			bools.Clear();
		}

		/// <summary>Moves the state on and calls the events passed (by message on this object); a state change stops the rest.</summary>
		internal override void EngineAdvance(float dt)
		{
			if (current == null)
			{
				return;
			}
			State s = Find(current);
			float prev = time;
			time += dt * speed;
			if (s == null || s.events.Length == 0 || time <= prev)
			{
				return;
			}
			float length = Length(s);
			int mark = entered;
			int lastCycle = s.loop ? (int)Math.Floor(time / length) : 0;
			for (int cycle = s.loop ? (int)Math.Floor(prev / length) : 0; cycle <= lastCycle; cycle++)
			{
				foreach (AnimationEvent e in s.events)
				{
					float at = cycle * length + e.time;
					if (prev <= at && at < time)
					{
						Messages.SendAnimationEvent(go, e);
						if (entered != mark || isDestroyed || !enableCalled)
						{
							return;
						}
					}
				}
			}
		}

		#endregion
	}
}
