// Part of the headless host: runs the coroutines of MonoBehaviour.StartCoroutine (no Unity counterpart).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static bool inEndOfFrame;

		/// <summary>Runs the routine at once up to its first yield.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (owner.isDestroyed || !owner.go.activeInHierarchy || owner.go.IsAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines)
			{
				if (ReferenceEquals(c.owner, owner) && !c.done && which(c))
				{
					c.done = true;
				}
			}
		}

		/// <summary>Moves the routine on to its next wait; a nested IEnumerator runs inside it.</summary>
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0)
				{
					Finish(c);
					return;
				}
				IEnumerator e = c.stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					c.done = true;
					return;
				}
				if (c.done)
				{
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.done)
					{
						continue;
					}
					c.wait = Coroutine.Wait.Routine;
					c.waitingFor = other;
					return;
				}
				c.readyFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w)
				{
					c.wait = Coroutine.Wait.Seconds;
					c.resumeAt = Time.now + w.seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					c.wait = Coroutine.Wait.EndOfFrame;
					c.readyFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
				}
				else
				{
					// Every other yielded value, null and WaitForFixedUpdate included, resumes in
					// the next frame's Update pass, not after a physics step as Unity does for
					// WaitForFixedUpdate.
					c.wait = Coroutine.Wait.Frame;
				}
				return;
			}
		}

		/// <summary>A finished routine resumes the routines that wait for it.</summary>
		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine waiter in coroutines.ToArray())
			{
				if (!waiter.done && waiter.wait == Coroutine.Wait.Routine && waiter.waitingFor == c && Runnable(waiter))
				{
					Advance(waiter);
				}
			}
		}

		static bool Runnable(Coroutine c)
		{
			return !c.owner.isDestroyed && c.owner.go.activeInHierarchy;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (!Runnable(c))
				{
					c.done = true;
					continue;
				}
				bool ready;
				if (endOfFrame)
				{
					ready = c.wait == Coroutine.Wait.EndOfFrame && Time.frameCount >= c.readyFrame;
				}
				else
				{
					switch (c.wait)
					{
						case Coroutine.Wait.Frame: ready = Time.frameCount >= c.readyFrame; break;
						case Coroutine.Wait.Seconds: ready = Time.frameCount >= c.readyFrame && Time.now >= c.resumeAt - 1e-6; break;
						case Coroutine.Wait.Routine: ready = c.waitingFor.done; break;
						default: ready = false; break;
					}
				}
				if (ready)
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			inEndOfFrame = false;
		}
	}
}
