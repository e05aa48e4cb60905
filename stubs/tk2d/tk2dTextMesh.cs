// Stand-in for 2D Toolkit's tk2dTextMesh: keeps its text and colour; draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	// Builds the mesh in tk2d; the text is already current here.
	public void Commit()
	{
	}
}
