/*
 * Drives a fireman unit through its jobs. When the target is a garden tree and the bucket is
 * empty, it first detours to a water column: it joins the column's queue, polls until it is first,
 * fills the bucket, then restarts the run to the original target. When the target is a Gremlin, it
 * asks the gremlin to stop; on arrival the gremlin calls back OnGremlinReached, and the fireman
 * plays "hit" or "honk" and chases it off. Handlers such as HitCompleted, HonkFinished and
 * WaterThrowCompleted finish the job through OnWorkComplete, which empties the bucket and marks
 * the unit free.
 */
namespace TimeManagerEngine
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using TimeManagerEngine;
	
	public class Fireman : Unit
	{
		[Header ("Fireman Fields")]
		public GameObject	bucket; // объект ведра (появляется во время работы...)
		/// <summary>
		/// Set once the bucket is filled at a column; it selects the else branch in RunToWorkObject
		/// on the retry and drives bucket visibility in GetAnimationNameAndEnableObjects.
		/// </summary>
		public bool			haveWater;	// признак того, что набрал воду в ведро (на данной фазе)
		public WaterColumn	targetWaterColumn;
		
		/// <summary>
		/// Holds first the reserved queue slot and later the column's waterPoint; OnGremlinReached
		/// releases it only if this fireman is still its CurrentWorker.
		/// </summary>
		public WorkPoint		waterColumnWorkPoint;	// точка, на которой будет набирать воду...
		
		/// <summary>
		/// Remembered in OnGremlinReached so the hit and honk handlers can tell whether the current
		/// target is the gremlin being chased.
		/// </summary>
		private Gremlin	currentEnemy;
		
		protected override void Start ()
		{
			base.Start ();
			// Registers in the shared firemans list that OnGremlinReached scans to send other
			// firemen home.
			wqLocalSingletonBehaviour<ObjectsManager>.I.firemans.Add (this);
			
			bucket.gameObject.SetActive (false);
			
			animationRelatedObjects.Add (bucket); 
		}
		
		protected override void RunToWorkObject (Action callback)
		{
			// Marked busy before any branch, so HitCompleted and HonkFinished retry the run rather
			// than going home.
			isFree = false;
			
			if ((target) && (target is Gremlin)) {
				(target as Gremlin).PrepareForFireman();
			}
			
			var targetObjectTreeBeingSpawned = target.IsGardenTree;
			
			waterColumnWorkPoint = null;			
			if (targetObjectTreeBeingSpawned && !haveWater) {
				// выбираем столб...
				var columns = wqLocalSingletonBehaviour<ObjectsManager>.I.waterColumnsList
					.Where(a => !a.isDestroyed)
					.SortBy((a, b) => a.queue.Count < b.queue.Count)
					.ToList();
				
				// Keeps every column whose queue is as short as the first entry after sorting;
				// path length then breaks the tie among them.
				columns = columns.Where(a => a.queue.Count == columns[0].queue.Count).ToList();
				
				PathInfo bestPath = null;
				targetWaterColumn = null;
				
				foreach (var column in columns) {
					var columnPath = wqLocalSingletonBehaviour<PathGraph>.I.CalculatePath(ObjectPathPoint, column.ObjectPathPoint, false);

					// Columns with no route are skipped; if none is reachable, targetWaterColumn
					// stays null and no run starts.
					if (columnPath.length != PathPointToFind.PNT_NO_WAY) {
						if ((bestPath == null) || (columnPath.length < bestPath.length)) {
							targetWaterColumn = column;
							bestPath = columnPath;
						}
					}
				}
				
				// если нашли лучший путь - запускаем робота по этому пути, если нет - то значит не могим дойти до столба...
				if (targetWaterColumn != null) {
					// The slot is claimed and the fireman joins the queue before running, so the
					// next fireman's count already includes it.
					waterColumnWorkPoint = targetWaterColumn.GetFreeQueuePoint();
					waterColumnWorkPoint.CurrentWorker = this;
					targetWaterColumn.queue.Add (this);
					
					curPath = GetPathToPoint (targetWaterColumn.ObjectPathPoint);
					AddWorkPointToPath (curPath, waterColumnWorkPoint);
					
					StartRunToObject (WaterColumnReached, curPath, targetWaterColumn);
				}
			} else {
				// запускаем отсюда, если мы и так можем добежать по этому пути...
				curPath = GetPathToObject(target);	
				// This branch runs again after the bucket is filled, because StartRunToWorkObject
				// is called with haveWater set to true.
				base.RunToWorkObject (callback);
			}
		}
		
		protected void WaterColumnReached ()
		{
			StartCoroutine(WaterColumn_waitQueue (WaterColumn_StartGetWater));
		}
		
		protected IEnumerator WaterColumn_waitQueue (Action callback)
		{
			PlayAnimation (ActionType.Act_None, "idle");
			// Polls every 0.1 s; the loop ends only after an earlier fireman removes itself from
			// queue[0] in WaterColumn_GetWater.
			while (targetWaterColumn.queue[0] != this) {
				yield return new WaitForSeconds(0.1f);
			}
			
			// leaving the queue
			yield return new WaitForSeconds(0.1f);
			if (callback != null)
				callback ();
		}
		
		protected void WaterColumn_StartGetWater ()
		{
			StartCoroutine(WaterColumn_GetWater());
		}
		
		protected IEnumerator WaterColumn_GetWater ()
		{
			// запускаем внутри колонны с водой для того, чтобы передвинуться в "плетеную колонну"
			waterColumnWorkPoint.CurrentWorker = null;
			// Swaps the queue slot for the column's single water point while this fireman stays
			// first in the queue.
			waterColumnWorkPoint = targetWaterColumn.waterPoint;
			waterColumnWorkPoint.CurrentWorker = this;
			
			PathInfo path = new PathInfo();
			var startPoint = new PathPoint();
			// Negative IDs mark these two points as built here rather than taken from the path
			// graph; both z values are pinned to the fireman's own path-point depth.
			startPoint.PointID = -1;
			var starPos = this.transform.position;
			starPos.z = this.ObjectPathPoint.PointPosition.z;
			startPoint.PointPosition = starPos;
			
			path.Add(startPoint);
			
			var endPoint = new PathPoint();
			endPoint.PointID = -2;
			var endPos = waterColumnWorkPoint.visualPoint.position;
			endPos.z = this.ObjectPathPoint.PointPosition.z;
			endPoint.PointPosition = endPos;
			
			path.Add(endPoint);
			
			yield return StartCoroutine (RunToObject (null, path, targetWaterColumn));
			
			// запускаем анимацию рима (во время которой набираем воду...)
			PlayAnimation (ActionType.Act_None, "honk");
			this.targetWaterColumn.bucket.SetActive(true);
			
			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_well, 0);
			
			// A faster work speed shortens the fill: with WorkSpeedCoeff 2, the wait is 0.5 / 2 =
			// 0.25 s.
			yield return new WaitForSeconds (0.5f / wqLocalSingletonBehaviour<BoostsManager>.I.WorkSpeedCoeff);
			
			// Holds the fill while game time is paused, so the column is not released during a
			// pause.
			while (wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale == 0)
				yield return 0;
			
			// завершаем временные объекты...
			targetWaterColumn.bucket.SetActive(false);
			waterColumnWorkPoint.CurrentWorker = null;
			// Leaving the queue lets the next fireman's WaterColumn_waitQueue loop see itself at
			// index 0.
			targetWaterColumn.queue.Remove (this);
			
			haveWater = true;
			StartRunToWorkObject (target);
		}
		
		protected override IEnumerator AnimateWork (float duration, Action callback)
		{
			// Neither a missing target nor a gremlin gets the base work animation; both return a
			// coroutine that ends at once.
			if (target == null || target.IsGremlin) {
				// если объекта уже нет, то и пытаться не нужно...
				if (target == null) {
					// не смогли начать работу с чего-то что уже уничтожили...
					OnWorkComplete();
					return EmptyAnimateWork(duration, callback);
				}
				
				(target as Gremlin).FiremanReached(this);
				return EmptyAnimateWork(duration, callback);
			}
			
			// Reached only for targets that are neither null nor gremlins.
			objectToWorkHaveAnimation = true;
			return base.AnimateWork (duration, callback);
		}
		
		public IEnumerator EmptyAnimateWork(float duration, Action callback)
		{
			yield break;
		}
		
		public void HitStarted()
		{
			if (target.IsFern) {
				this.target.GetComponentInChildren<Sleepyhead>().MammothDeath();
			}
		}
		
		public void HitCompleted ()
		{
			// The job counts as done when the target is the gremlin already met, or a waterlily,
			// fern or kraken. Otherwise a busy fireman runs at the target again, and a free one
			// goes home.
			if (target == currentEnemy || target.IsWaterlily || target.IsFern || target.IsKraken) {
				if (target.IsFern) {
					(target as Obstacle).FernOpened();
				}
				if (target.IsGremlin && (currentEnemy != null)) {
					currentEnemy.RunToSpawnPoint();
				}
				OnWorkComplete();
			} else {
				if (!isFree) {
					RunToWorkObject (OnWorkObjectReached);
				} else {
					RunToHouse ();
				}
			}
		}

		public void WaterThrowCompleted ()
		{
			this.bucket.SetActive (false); 
			// The flag is set before OnWorkComplete, so the base completion sees it.
			needToStopWork = true;
			
			OnWorkComplete();
		}
		
		public void HonkCompleted ()
		{
		}
		
		protected override void OnWorkComplete ()
		{
			needToReturnHomeAfterWork = true;
			isFree = true;
			
			if (haveWater) {
				haveWater = false;
				bucket.SetActive (false);
			}
			
			base.OnWorkComplete ();
		}
		
		public void OnGremlinReached (Gremlin enemy)
		{
			// Drops the queued demolish action for this enemy, and sends any other fireman
			// targeting it home, so only one fireman handles it.
			wqLocalSingletonBehaviour<ActionsQueueManager>.I.RemoveAction (ActionType.Act_Obj_Demolish, enemy);
			foreach (var fireman in wqLocalSingletonBehaviour<ObjectsManager>.I.firemans) {
				if (fireman == this)
					continue;
				
				if (fireman.target == enemy)
					fireman.RunToHouse();
			}
			
			// останавливаем текущий путь...
			if (curRunCoroutine != null) {
				// The run is stopped, so the fireman stays where it met the gremlin and plays the
				// hit there.
				StopCoroutine(curRunCoroutine);
			}
			
			// запускаем анимацию окупления...
			PlayAnimation (ActionType.Act_None, "hit");
			
			currentEnemy = enemy;
			
			LookAt (enemy.transform.position);
			
			// вот этот код нужен для того, если урод из фонтана пришел, то рабочую точку освобождаем
			if (waterColumnWorkPoint != null && waterColumnWorkPoint.CurrentWorker == this) {
				waterColumnWorkPoint.CurrentWorker = null;
				targetWaterColumn.queue.Remove (this);
			}
		}
		
		/// <summary>
		/// The gremlin is sent back only when the target is neither a waterlily nor a kraken and an
		/// enemy was met.
		/// </summary>
		public void HonkOnEnemyDone ()
		{
			// если не водокрыл, то пытаемся отпугнуть врага...
			if (target.IsWaterlily || target.IsKraken || (currentEnemy == null))
				return;
			
			currentEnemy.RunToSpawnPoint();
		}
		
		public void HonkFinished ()
		{
			// Same decision as HitCompleted, but this path does not send the gremlin to its spawn
			// point.
			if (target == currentEnemy || target.IsWaterlily || target.IsFern || target.IsKraken) {
				if (target.IsFern) {
					(target as Obstacle).FernOpened();
				}
				OnWorkComplete();
			} else {
				if (!isFree) {
					RunToWorkObject (OnWorkObjectReached);
				} else {
					RunToHouse ();
				}
			}
		}
		
		protected override void CallSoundAccordingToAnimation (string animName)
		{
			if (animName.Equals("hit")) {
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_fireman_water, 0);
			}
			else if (animName.Equals("honk")) {
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_fireman_horn, 0);
			}
		}
		
		/// <summary>
		/// Picks the animation name and toggles the bucket. An upgrade while carrying water gives
		/// "throw"; removing a waterlily, fern or kraken gives "hit" with the bucket hidden.
		/// Anything else falls to the base class. Then the bucket follows the clip while water is
		/// carried: with haveWater, a base result of "Run" or "honk" shows it and "idle" hides it.
		/// </summary>
		protected override string GetAnimationNameAndEnableObjects (ActionType action, string animName = null)
		{
			var res = default(string);
			
			if ((action == ActionType.Act_Obj_Upgrade) && haveWater) {
				bucket.SetActive (true);
				res = "throw";
			}
			
			if (action == ActionType.Act_Obst_Remove) {
				if (target.IsWaterlily || target.IsFern || target.IsKraken) {
					bucket.SetActive (false);
					res = "hit";
				}
			}
			
			if (string.IsNullOrEmpty(res)) {
				res = base.GetAnimationNameAndEnableObjects (action, animName);
			}
			
			if ((res == "Run") && haveWater) {
				bucket.SetActive (true);
			}
			
			if ((res == "idle") && haveWater) {
				bucket.SetActive (false);
			}

			if ((res == "honk") && haveWater) {
				bucket.SetActive (true);
			}


			
			return res;
		}		
	}
}
