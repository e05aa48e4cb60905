using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	// The level's enemies (gremlins and chests) and the events about them
	public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager>
	{
		[Serializable]
		public class EnemyInfo
		{
			public EnemyPath path = new EnemyPath();
		}

		[Serializable]
		public class EnemyPath
		{
			public List<EnemyPathPoint> points = new List<EnemyPathPoint>();
		}

		[Serializable]
		public class EnemyPathPoint
		{
			public PathPoint point;
			public float delay;
			public bool isOneShot;
		}

		public event Action<Gremlin> gremlinWasCreated_event;
		public event Action gremlinWasDestroied_event;
		public event Action gremlinAchievement;
		public event Action<Chest> chestCreated_event;
		public event Action chestDestoyed;

		private readonly List<LDEnemyInfo> levelEnemies = new List<LDEnemyInfo>();
		private readonly HashSet<BaseMoveableObject> destroyedEnemies = new HashSet<BaseMoveableObject>();

		public void ClearAll()
		{
			levelEnemies.Clear();
			destroyedEnemies.Clear();
		}

		public void LoadData(List<LDEnemyInfo> enemies)
		{
			levelEnemies.AddRange(enemies);
		}

		// Tells the game once that an enemy is gone; a gremlin scared off by a fireman counts for its trophy
		public void HandleEnemyDestroyed(BaseMoveableObject enemy, bool isScaredOff)
		{
			if (ReferenceEquals(enemy, null) || !destroyedEnemies.Add(enemy))
			{
				return;
			}

			if (enemy is Gremlin)
			{
				if (isScaredOff && gremlinAchievement != null)
				{
					gremlinAchievement();
				}
				if (gremlinWasDestroied_event != null)
				{
					gremlinWasDestroied_event();
				}
			}
			else if (enemy is Chest)
			{
				if (chestDestoyed != null)
				{
					chestDestoyed();
				}
			}
		}
	}
}
