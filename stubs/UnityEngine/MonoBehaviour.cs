// Stand-in for UnityEngine.MonoBehaviour (messages found by reflection, coroutines run by Engine.Step).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		#region Lifecycle messages

		internal override void EngineAwake() { Messages.CallLifecycle(this, "Awake"); }
		internal override void EngineEnable() { Messages.CallLifecycle(this, "OnEnable"); }
		internal override void EngineDisable() { Messages.CallLifecycle(this, "OnDisable"); }
		internal override void EngineUpdate() { Messages.CallLifecycle(this, "Update"); }
		internal override void EngineDestroy() { Messages.CallLifecycle(this, "OnDestroy"); }

		/// <summary>Start may be a coroutine.</summary>
		internal override void EngineStart()
		{
			if (Messages.CallLifecycle(this, "Start") is IEnumerator routine)
			{
				StartCoroutine(routine);
			}
		}

		#endregion

		#region Coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.FindMethod(GetType(), methodName, false, null);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = Messages.Call(this, m, null) as IEnumerator;
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, c => c.root == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(this, c => c == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, c => true);
		}

		#endregion
	}
}
