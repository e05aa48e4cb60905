// Stand-in for UnityEngine.UI.Selectable (interactable only).
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		[SerializeField]
		bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		/// <summary>Interactable, enabled and on an active object.</summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable && isActiveAndEnabled;
		}
	}
}
