using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace TimeManagerEngine
{
	// Loads the current level from StreamingAssets/Levels/<n>.json into the game's managers
	public class LevelDataManager : wqLocalSingletonBehaviour<LevelDataManager>
	{
		private int levelNumber;

		public LDLevelData LevelData { get; private set; }

		#region Loading

		void Start()
		{
			LoadLevel(Player.I.CurrentLevel);
		}

		private void LoadLevel(int level)
		{
			levelNumber = level;

			string path = Path.Combine(Application.streamingAssetsPath, "Levels", level + ".json");
			LevelData = JsonConvert.DeserializeObject<LDLevelData>(File.ReadAllText(path));

			PathGraph.I.LoadData(LevelData.path_points, LevelData.path_joints);
			TaskManager.I.LoadData(LevelData.start_condition, LevelData.end_condition, LevelData.tasks);

			BoostsManager.I.LoadData(LevelData.start_condition.availableBoosts);

			SetStartResources(LevelData.start_condition);

			ObjectsManager.I.LoadData(LevelData.objects);

			EnvironmentManager.I.LoadData(LevelData.env_objects);
			EnemyManager.I.LoadData(LevelData.enemies);

			// Game time waits for the start message's OK
			AppTimer.I.gameTimeScale = 0f;

			GameLogicManager.I.OnLevelStart();
		}

		// The player starts the level with its start condition's resources only
		private void SetStartResources(LDStartCondition startCondition)
		{
			ResourcesAmount left = new ResourcesAmount(Player.I.ResourcesHave);
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if (left[i] != 0)
				{
					Player.I.DecreaseResources(left, null);
					break;
				}
			}

			ResourcesAmount start = new ResourcesAmount();
			start.food = startCondition.food;
			start.wood = startCondition.wood;
			start.stone = startCondition.stone;
			start.gem = startCondition.gem;
			Player.I.AddResources(start, null);
		}

		#endregion

		#region Public methods

		// Whether the level lets this building (and level of it) be built, by the start condition's highest level of its kind
		public bool IsBuildingPresent(ObjectType type)
		{
			LDStartCondition condition = LevelData.start_condition;
			int highestLevel;

			if (type.IsHouse())
				highestLevel = condition.house01;
			else if (type.IsWizardHouse())
				highestLevel = condition.magichouse01;
			else if (type.IsFiremanHouse())
				highestLevel = condition.barracks01;
			else if (type.IsHumoristHouse())
				highestLevel = condition.humoristhouse01;
			else if (type.IsMill())
				highestLevel = condition.mill01;
			else if (type.IsSawmill())
				highestLevel = condition.sawmill01;
			else if (type.IsQuarry())
				highestLevel = condition.quarry01;
			else if (type.IsMine())
				highestLevel = condition.mine01;
			else
				return false;

			string typeName = type.ToString();
			return highestLevel >= int.Parse(typeName.Substring(typeName.Length - 2));
		}

		// The next level becomes current; the scene loaded next plays it
		public void NextLevel()
		{
			Player.I.CurrentLevel = levelNumber + 1;
		}

		// The same level stays current; the scene reload plays it again
		public void RestartLevel()
		{
			Player.I.CurrentLevel = levelNumber;
		}

		#endregion
	}
}
