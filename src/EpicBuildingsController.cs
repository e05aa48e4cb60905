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
			get { return currentBuilding == null || currentLevel >= currentBuilding.Sprites.Count - 1; }
		}

		void Awake()
		{
			Instance = this;
		}

		void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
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
			if (currentBuilding == null || currentBuilding.Sprites.Count == 0)
			{
				return null;
			}

			currentLevel = Mathf.Min(currentLevel + 1, currentBuilding.Sprites.Count - 1);
			return currentBuilding.Sprites[currentLevel];
		}

		// The extra object of the current stage, if the building has one
		public GameObject GetAdditionalGameObject(ObjectType type)
		{
			EpicBuildingCopy building = FindBuilding(type);
			if (building == null || building.AdditionalObjects == null || currentLevel >= building.AdditionalObjects.Count)
			{
				return null;
			}

			return building.AdditionalObjects[currentLevel];
		}

		private EpicBuildingCopy FindBuilding(ObjectType type)
		{
			if (epicBuildingList == null || epicBuildingList.EpicBuildings == null)
			{
				return null;
			}

			return epicBuildingList.EpicBuildings.FirstOrDefault(x => x.ObjectType == type);
		}
	}
}
