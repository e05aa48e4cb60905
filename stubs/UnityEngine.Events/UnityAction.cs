// Stand-in for UnityEngine.Events.UnityAction delegates.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
