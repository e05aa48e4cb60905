// Stand-in for 2D Toolkit's tk2dSpriteCollectionData and tk2dSpriteDefinition (a sprite atlas): blank art that knows every sprite name asked for.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	#region Sprite names

	// Ids are shared by every collection, so a sprite id always maps back to its name; id 0 is the blank sprite "".
	static readonly Dictionary<string, int> ids = new Dictionary<string, int> { { "", 0 } };
	static readonly List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition> { new tk2dSpriteDefinition { name = "" } };

	public static int IdOf(string spriteName)
	{
		int id;
		if (!ids.TryGetValue(spriteName, out id))
		{
			id = definitions.Count;
			ids.Add(spriteName, id);
			definitions.Add(new tk2dSpriteDefinition { name = spriteName });
		}
		return id;
	}

	public static tk2dSpriteDefinition DefinitionOf(int spriteId)
	{
		return definitions[spriteId];
	}

	#endregion

	public int GetSpriteIdByName(string name, int defaultValue)
	{
		return name == null ? defaultValue : IdOf(name);
	}
}
