using UnityEngine;

namespace TimeManagerEngine
{
	// The stages of the level's epic building, as the EpicBuildingList describes them
	public class EpicBuildingsController : MonoBehaviour
	{
		public static EpicBuildingsController Instance { get; private set; }

		[SerializeField]
		private EpicBuildingList epicBuildingList;

		private EpicBuildingCopy currentBuilding;
		private int currentLevel;

		public EpicBuildingList EpicBuildingList { get { return epicBuildingList; } }

		// The current stage shows the last texture
		public bool LastSprite
		{
			get { return currentLevel == currentBuilding.Sprites.Count - 1; }
		}

		void Awake()
		{
			Instance = this;
		}

		// Starts the stages of an epic building of this type
		public void Init(ObjectType type)
		{
			currentBuilding = FindBuilding(type);
			currentLevel = 0;
		}

		public int GetCurrentLevel()
		{
			return currentLevel;
		}

		// Goes on to the next stage and returns its texture
		public Texture GetSpriteByLevel()
		{
			currentLevel++;
			return currentBuilding.Sprites[currentLevel];
		}

		// The extra object of the current stage, if the building has one
		public GameObject GetAdditionalGameObject(ObjectType type)
		{
			EpicBuildingCopy building = FindBuilding(type);
			if (building.AdditionalObjects == null || currentLevel >= building.AdditionalObjects.Count)
			{
				return null;
			}

			return building.AdditionalObjects[currentLevel];
		}

		private EpicBuildingCopy FindBuilding(ObjectType type)
		{
			return epicBuildingList.EpicBuildings.FirstOrDefault(x => x.ObjectType == type);
		}
	}
}
