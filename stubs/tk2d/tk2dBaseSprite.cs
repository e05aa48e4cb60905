// Stand-in for 2D Toolkit's tk2dBaseSprite: keeps the sprite's collection, sprite id and colour; draws nothing.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _spriteId;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
		set { collection = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	// The last sprite set ("" before any).
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return tk2dSpriteCollectionData.DefinitionOf(_spriteId); }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	// The studio's addition: the colour's alpha alone.
	public float alpha
	{
		get { return _color.a; }
		set { _color.a = value; }
	}

	public bool SetSprite(string spriteName)
	{
		return SetSprite(collection, spriteName);
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		_spriteId = tk2dSpriteCollectionData.IdOf(spriteName ?? "");
		return true;
	}

	// The studio's addition: fits the collider to the new sprite. Collider sizes come from the host here.
	public void ForceCreateCollider()
	{
	}
}
