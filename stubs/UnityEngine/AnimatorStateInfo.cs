// Stand-in for UnityEngine.AnimatorStateInfo (the hash as Unity makes it: fullPathHash of "Base Layer.<state>").
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(string state, float normalizedTime)
		{
			this.state = state;
			this.normalizedTime = normalizedTime;
		}

		readonly string state;

		public int fullPathHash { get { return state == null ? 0 : Animator.StringToHash("Base Layer." + state); } }
		public float normalizedTime { get; }
	}
}
