// Stand-in for UnityEngine.Coroutine and the wait instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Routine }

		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal Wait wait;
		internal int readyFrame;
		internal double resumeAt;
		internal Coroutine waitingFor;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	/// <summary>
	/// Yielding this waits one frame here; Unity resumes after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate
	{
	}
}
