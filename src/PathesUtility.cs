/*
 * Finds the obstacles on the ways that workers would take to an object and flashes them a few
 * times. HighlightPathesForObject cancels any running flash, gets the list from GetObstaclesOnWays
 * and starts HighlightObstacles only when the list is not empty. The coroutine handle is their
 * shared state, so each new call replaces the old flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// Shows the player which obstacles wall an object off
	public class PathesUtility : wqLocalSingletonBehaviour<PathesUtility>
	{
		/// <summary>
		/// Three rounds 1.5 seconds apart make a flash of about 4.5 seconds, counting the last
		/// wait.
		/// </summary>
		private const int HighlightTimes = 3;
		private const float HighlightInterval = 1.5f;

		private Coroutine highlightCoroutine;

		// Highlights the obstacles on the ways to an object that has no way; null stops it
		public void HighlightPathesForObject(BaseObject obj)
		{
			if (highlightCoroutine != null)
			{
				StopCoroutine(highlightCoroutine);
				highlightCoroutine = null;
			}

			if (obj == null)
			{
				return;
			}

			List<BaseMapObject> obstacles = GetObstaclesOnWays(obj);
			if (obstacles.Count > 0)
			{
				highlightCoroutine = StartCoroutine(HighlightObstacles(obstacles));
			}
		}

		private List<BaseMapObject> GetObstaclesOnWays(BaseObject obj)
		{
			ActionType action = GameLogicManager.I.GetAvailableAction(obj, true);
			List<ResourceType> workerTypes = GameLogicManager.I.GetWorkersAmountForAction(obj, action).WorkersTypes;
			// When the action names no workers, the search uses the ways of a plain worker, so the
			// path search always gets at least one type.
			if (workerTypes.Count == 0)
			{
				workerTypes.Add(ResourceType.Res_Worker);
			}

			List<BaseMapObject> obstacles = new List<BaseMapObject>();
			Dictionary<PathInfo, House> pathes = ObjectsManager.I.GetPathesToPerformAction(obj, workerTypes, true);

			foreach (PathInfo path in pathes.Keys)
			{
				// the object's own point is where the way ends
				foreach (PathPoint point in path.points.Where(p => p != obj.ObjectPathPoint))
				{
					foreach (BaseObject pointObject in point.PointObjects)
					{
						// The Contains check stops an obstacle that lies on several ways from
						// being listed twice.
						if (pointObject.IsObstacle && !obstacles.Contains(pointObject))
						{
							obstacles.Add((BaseMapObject)pointObject);
						}
					}
				}
			}

			return obstacles;
		}

		private IEnumerator HighlightObstacles(List<BaseMapObject> obstacles)
		{
			for (int i = 0; i < HighlightTimes; i++)
			{
				foreach (BaseMapObject obstacle in obstacles)
				{
					if (obstacle != null && obstacle.gameObject.activeInHierarchy)
					{
						obstacle.SmoothHighlight();
					}
				}

				yield return new WaitForSeconds(HighlightInterval);
			}

			highlightCoroutine = null;
		}
	}
}
