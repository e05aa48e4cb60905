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
			// Only stores the flag, unlike Unity, which also updates the visual state.
			set { m_Interactable = value; }
		}
	}
}
