using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class CopyrightText : MonoBehaviour
	{
		public tk2dTextMesh copyrightText;
    public Text m_CopyrightText;
		void Start ()
		{
			// Prefers the tk2d mesh, otherwise falls back to a uGUI Text on this object. Does
			// nothing if neither exists.
			if(copyrightText)
			{
				copyrightText.text = ProjectSettings.I.copyright;
				copyrightText.Commit();
			}
			else{
				m_CopyrightText = GetComponent<Text>();
				if(m_CopyrightText){
					m_CopyrightText.text = ProjectSettings.I.copyright;
				}
			}
		}
	}
}
