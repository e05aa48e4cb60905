// Stand-in for UnityEngine.AnimatorStateInfo (hashes as Unity makes them: fullPathHash of "Base Layer.<state>").
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(string state, float normalizedTime, float length, bool loop, float speed)
		{
			this.state = state;
			this.normalizedTime = normalizedTime;
			this.length = length;
			this.loop = loop;
			this.speed = speed;
		}

		readonly string state;

		public int fullPathHash { get { return state == null ? 0 : Animator.StringToHash("Base Layer." + state); } }
		public int shortNameHash { get { return state == null ? 0 : Animator.StringToHash(state); } }
		public float normalizedTime { get; }
		public float length { get; }
		public bool loop { get; }
		public float speed { get; }
	}
}
