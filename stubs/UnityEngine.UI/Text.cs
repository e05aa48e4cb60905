// Stand-in for UnityEngine.UI.Text (the string only).
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField]
		string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}
}
