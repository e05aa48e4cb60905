using System;
using System.Collections.Generic;
using UnityEngine;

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

		// The level's enemies still to come, and the game time each has waited since its objects went
		private readonly List<LDEnemyInfo> levelEnemies = new List<LDEnemyInfo>();
		private readonly Dictionary<LDEnemyInfo, float> waitedTime = new Dictionary<LDEnemyInfo, float>();
		private readonly HashSet<BaseMoveableObject> destroyedEnemies = new HashSet<BaseMoveableObject>();

		public void LoadData(List<LDEnemyInfo> enemies)
		{
			levelEnemies.AddRange(enemies);
		}

		// An enemy comes once the objects of its conditions are removed and then its delay has passed in game time
		void Update()
		{
			foreach (LDEnemyInfo enemy in levelEnemies.ToArray())
			{
				if (enemy.conditions.objectsToRemove.Any(o => ObjectsManager.I.GetObjectById(o.obj_id) != null))
				{
					continue;
				}

				float waited;
				waitedTime.TryGetValue(enemy, out waited);
				waited += AppTimer.I.gameDTime;
				waitedTime[enemy] = waited;

				if (waited >= enemy.delay)
				{
					levelEnemies.Remove(enemy);
					CreateEnemy(enemy);
				}
			}
		}

		// A gremlin or chest on the first point of its path, with its path as EnemyInfo
		private void CreateEnemy(LDEnemyInfo enemy)
		{
			EnemyInfo info = new EnemyInfo();
			foreach (LDEnemyPathPoint point in enemy.path.points)
			{
				info.path.points.Add(new EnemyPathPoint { point = PathGraph.I.GetPathPointById(point.globalPathPoint_id), delay = point.delay, isOneShot = point.isOneShot });
			}

			ObjectType type = (ObjectType)enemy.objectType;
			GameObject go = (GameObject)Instantiate(ObjectsManager.I.GetPrefab(type), info.path.points[0].point.PointPosition, Quaternion.identity);
			go.transform.parent = ObjectsManager.I.transform;

			BaseMoveableObject obj = go.GetComponent<BaseMoveableObject>();
			obj.ObjectID = enemy.id;
			obj.ObjectPathPoint = info.path.points[0].point;
			obj.Init(type);

			Gremlin gremlin = obj as Gremlin;
			if (gremlin != null)
			{
				gremlin.info = info;
				if (gremlinWasCreated_event != null)
				{
					gremlinWasCreated_event(gremlin);
				}
			}

			Chest chest = obj as Chest;
			if (chest != null)
			{
				chest.info = info;
				if (chestCreated_event != null)
				{
					chestCreated_event(chest);
				}
			}
		}

		// Tells the game once that an enemy is gone; a gremlin scared off by a fireman counts for its trophy
		public void HandleEnemyDestroyed(BaseMoveableObject enemy, bool isScaredOff)
		{
			if (!destroyedEnemies.Add(enemy))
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
