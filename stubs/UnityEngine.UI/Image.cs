// Stand-in for UnityEngine.UI.Image (the sprite only).
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		[SerializeField]
		Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}
	}
}
