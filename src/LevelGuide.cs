using System;
using UnityEngine;

// A level's guide page: its picture and the resources the level starts with.
[Serializable]
public class LevelGuide
{
	[SerializeField] private Sprite _levelImage;
	[SerializeField] private int _foodCount;
	[SerializeField] private int _woodCount;
	[SerializeField] private int _stoneCount;
	[SerializeField] private int _colbCount;

	public Sprite LevelImage
	{
		get { return _levelImage; }
	}

	public int FoodCount
	{
		get { return _foodCount; }
	}

	public int WoodCount
	{
		get { return _woodCount; }
	}

	public int StoneCount
	{
		get { return _stoneCount; }
	}

	// Crystals (gems).
	public int ColbCount
	{
		get { return _colbCount; }
	}
}
