// Stand-in for 2D Toolkit's tk2dUIManager: while it is disabled no tk2dUIItem clicks or hovers.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	// The scene's manager, or null.
	public static tk2dUIManager Instance__NoCreate
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<tk2dUIManager>();
			}
			return instance;
		}
	}

	// The scene's manager, created when there is none.
	public static tk2dUIManager Instance
	{
		get
		{
			if (Instance__NoCreate == null)
			{
				instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}
}
