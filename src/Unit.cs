/*
 * Drives a map unit through a work cycle: it walks to a target, works there for a timed or
 * open-ended stretch, then walks home to hand in its reward. StartRunToWorkObject routes the unit
 * through GetPathToObject to a work point. On arrival, OnWorkObjectReached starts the AnimateWork
 * coroutine, which calls OnWorkComplete; that method either sends the unit home at once or idles
 * it and schedules RunToHouse. OnReturnedToHouse hides the unit and pays out currReward. Stun and
 * game time scale changes pause this cycle, and a stun needs StopBeforeStun before DoStun, since
 * DoStun restores the animation that StopBeforeStun saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine {

	public class Unit : BaseMoveableObject {

		[HeaderAttribute("Unit Fields")]
		public GameObject effect_stun;
		public GameObject effect_speedBoost;
		public GameObject effect_slowDown;

		public ResourceType	unitType;
		[HideInInspector]
		public WorkPoint workPoint;

		public House objectHouse;

		public bool needToStopWork;
		public bool objectToWorkHaveAnimation;
		public bool needToReturnHomeAfterWork;

		public ActionType currentAction;

		public bool isAtHome;
		public bool isStunned;

		public WorkPanel currWorkPanel;

		protected float	prevAnimTime;

		protected List<GameObject> animationRelatedObjects = new List<GameObject> ();
		/// <summary>
		/// False from RunToWorkObject until the unit is back home, or until it finishes work
		/// without having to return at once.
		/// </summary>
		protected bool isFree = true;

		public ResourcesAmount currReward = new ResourcesAmount();
		/// <summary>
		/// A value of -1 means no animation state is saved from a time-scale pause.
		/// </summary>
		protected int	prevAnimNameHash = -1;

		public event System.Action unitReturnedHome_event;
		public event System.Action unitFinishWork_event;

		public bool IsFree {
			get { return isFree; }
		}

		protected override void Start ()
		{
			base.Start ();

			if (effect_stun) {
				effect_stun.SetActive (false);
			}

			if (effect_speedBoost) {
				effect_speedBoost.GetComponent<TrailRenderer> ().time = 0.5f;
				// The trail starts visible only if the movement speed boost is already running
				// when the unit spawns.
				effect_speedBoost.SetActive (BoostsManager.I.boosts [BoostsManager.BoostType.MovementSpeed].isWorking);
			}

			if (effect_slowDown) {
				effect_slowDown.SetActive (false);
			}

			// The subscription is removed in OnDestroy, which checks AppTimer.I first in case the
			// timer has already been destroyed.
			AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
		}

		void OnDestroy ()
		{
			if (AppTimer.I != null) {
				AppTimer.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
			}
		}
		/// <summary>
		/// Replaces the final point of the base path with this object's closest free work point,
		/// then claims that point. The work point is chosen relative to the second-to-last point,
		/// so the base path needs at least two points. Any work point this unit held before is
		/// released first, so a unit never keeps two.
		/// </summary>
		protected override PathInfo GetPathToObject (BaseObject obj)
		{
			var path 	= base.GetPathToObject (obj);
			if (workPoint != null && workPoint.CurrentWorker == this) {
				workPoint.CurrentWorker = null;
			}
			workPoint 	= obj.GetClosestFreeWorkPoint (path [path.Count - 2].PointPosition);
			path.RemoveAt (path.Count - 1);
			AddWorkPointToPath (path, workPoint);
			workPoint.CurrentWorker = this;
			return path;
		}
		protected void AddWorkPointToPath (PathInfo aPath, WorkPoint aWorkPoint)
		{
			var p = new PathPoint();
			p.PointID 			= -1;
			var pos 			= aWorkPoint.visualPoint.position;
			// The work point keeps the depth of the path's first point, so the unit does not jump
			// in z on the last leg.
			pos.z				= aPath [0].PointPosition.z;
			p.PointPosition 	= pos;
			aPath.Add (p);
		}

		public virtual void StartRunToWorkObject (BaseObject objTowork)
		{
			// Cancels a pending scheduled return home, so a unit that gets new work while idle
			// does not walk off later.
			Schedule.RemoveAction (RunToHouse);
			animationRelatedObjects.Do(a => a.SetActive (false));

			target 		= objTowork;
			curPath 	= GetPathToObject (target);
			RunToWorkObject (OnWorkObjectReached);
		}
		protected virtual void OnWorkComplete ()
		{
			if (target is BaseMapObject) {
				(target as BaseMapObject).WorkFinished (this, currentAction);
			}

			Debug.Log ("currentAction " + currentAction);

			if (unitFinishWork_event != null)
				unitFinishWork_event ();

			// Clearing happens after the finish event and the queue notification, so the reward
			// below is rebuilt fresh for each job.
			currReward.Clear ();
			ActionsQueueManager.I.WorkerFinishedWork (this, currentAction, target);
			// Obstacles made by the altar give exactly one unit of the matching resource, while
			// obstacles from other creators use their creator's production reward. Build actions
			// on any other target add nothing here.
			if (target is Obstacle && (target as Obstacle).creator != TimeManagerEngine.ObjectType.Obj_None) {
				if ((target as Obstacle).creator == TimeManagerEngine.ObjectType.Obj_Altar) {
					if (target.ObjectType == TimeManagerEngine.ObjectType.Res_Food) {
						currReward[ResourceType.Res_Food] ++;
					} else if (target.ObjectType == TimeManagerEngine.ObjectType.Res_Wood) {
						currReward[ResourceType.Res_Wood] ++;
					} else if (target.ObjectType == TimeManagerEngine.ObjectType.Res_Gem) {
						currReward[ResourceType.Res_Gem] ++;
					} else if (target.ObjectType == TimeManagerEngine.ObjectType.Res_Stone) {
						currReward[ResourceType.Res_Stone] ++;
					}
				} else {
					currReward.AddResources (ObjectsDataManager.I.GetReward ((target as Obstacle).creator, ActionType.Act_Res_Product));
				}
			} else if (currentAction != ActionType.Act_Obj_Build) {
				currReward.AddResources (GameLogicManager.I.GetReward (currentAction, target));
			}
			// Only multipliers above 1 apply. For example, a multiplier of 3 turns a reward of 2
			// food into 6.
			if (target.RewardMultiplier > 1) {
				currReward.stone *= target.RewardMultiplier;
				currReward.food *= target.RewardMultiplier;
				currReward.wood *= target.RewardMultiplier;
				currReward.gem *= target.RewardMultiplier;
			}

			SetVisibleCharacterModel (true);
			currentAction = ActionType.Act_None;
			objectToWorkHaveAnimation = false;
			needToStopWork = false;
			if (needToReturnHomeAfterWork) {
				RunToHouse ();
			} else {
				isFree = true;
				PlayAnimation (ActionType.Act_None, "idle");
				curRunCoroutine = null;
				// An idle unit with nothing to carry is sent home later through Schedule rather
				// than right away; StartRunToWorkObject and StopBeforeStun remove this action.
				Schedule.Action (RunToHouse, 2, true);
			}
			// The flag is reset only after it has been read, so it covers just this one job.
			needToReturnHomeAfterWork = false;
		}

		//#region Unit moving
		protected virtual void RunToWorkObject (System.Action callback)
		{
			isFree 			= false;
			StartRunToObject (callback, curPath, target);
		}
		protected virtual void RunToHouse ()
		{
			if (isStunned) 
				return;
			curPath 	= GetPathToObject (objectHouse);
			StartRunToObject (OnReturnedToHouse, curPath, objectHouse);
		}
		protected virtual void OnReturnedToHouse ()
		{
			isFree 		= true;
			// The unit is hidden while at home. currReward is not cleared here; it is cleared when
			// the next job finishes.
			gameObject.SetActive (false);
			objectPathPoint = objectHouse.ObjectPathPoint;
			objectHouse.HandleWorkerReturnedHome (this);
			if (currReward != null) {
				Player.I.AddResources (currReward, transform.position);
			}
			if (unitReturnedHome_event != null)
				unitReturnedHome_event ();
		}
		//#endregion

		//#region Work on object
		protected virtual void OnWorkObjectReached()
		{
			if (target is BaseMapObject) {
				(target as BaseMapObject).WorkerArrived (this);
			}
			ActionsQueueManager.I.WorkerArrived (this, currentAction, target);
			if (objectToWorkHaveAnimation) {
				SetVisibleCharacterModel (false);
			}

			var objType 		= target.ObjectType;
			// For a build action on a building place, the timing is looked up for the building
			// that is to be built, not for the place itself.
			if (objType == TimeManagerEngine.ObjectType.Obj_BuildingPlace) {
				if (currentAction == ActionType.Act_Obj_Build)
					objType = ((target as BuildingArea).objToBuild);
			}

			var actionTime 		= ObjectsDataManager.I.GetActionTime (objType, currentAction);
			// A zero from the data tables means there is no per-object time, so the default for
			// the action is used. Removing an obstacle that is also a resource uses the take time
			// instead.
			if (Mathf.Approximately(actionTime, 0))
			{
				actionTime = GameConsts.GetActionTime (currentAction);

				if (currentAction == ActionType.Act_Obst_Remove && target.IsResource)
					actionTime = GameConsts.GetActionTime(ActionType.Act_Res_Take);

			}
			StartCoroutine (AnimateWork(actionTime, OnWorkComplete));
		}
		protected override void ResetAnimationRelatedObjects ()
		{
			animationRelatedObjects.Do (a => a.SetActive (false));
		}
		protected virtual IEnumerator AnimateWork (float duration, System.Action callback)
		{
			PlayAnimation (ActionType.Act_None, "idle");
			if (target is BaseMapObject) {
				// Work does not start until every worker assigned to a BaseMapObject target has
				// arrived. This is polled once per fixed update.
				while (!((target as BaseMapObject).IsAllWorkersArrived)) {
					yield return new WaitForFixedUpdate ();
				}
			}
			
			while (isStunned)
			{
				yield return new WaitForEndOfFrame ();
			}

			PlayAnimation (currentAction);
			CallSoundAccordingToAction(currentAction);

			if (objectToWorkHaveAnimation) {
				var curDuration 	= 0.0f;
				// With an animated target, the work ends only when needToStopWork is set from
				// outside. In that case duration only feeds the countdown shown on the panel.
				while (!needToStopWork) {
               		while (isStunned)
					{
						yield return new WaitForEndOfFrame ();
					}
					
					curDuration 	+= AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;
					if (currWorkPanel != null) {
						currWorkPanel.UpdateTimer (System.TimeSpan.FromSeconds (duration - curDuration));	
					}
					yield return new WaitForFixedUpdate ();
				}
			} else {
				var curDuration 	= 0.0f;
				// Progress is game delta time scaled by the work speed boost. For example, with a
				// duration of 10, a delta of 0.02 and a coefficient of 2, each frame adds 0.04, so
				// the work takes 250 frames. While stunned, progress stops.
				while (curDuration < duration) {
					while (isStunned)
					{
						yield return new WaitForEndOfFrame ();
					}
					curDuration 	+= AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;
					if (currWorkPanel != null) {
						currWorkPanel.UpdateTimer (System.TimeSpan.FromSeconds (duration - curDuration));
					}
					yield return new WaitForEndOfFrame ();
				}
			}

			if (callback != null)
				callback ();
			
		}
		//#endregion

		protected virtual void CallSoundAccordingToAction (ActionType actType)
		{}

		protected virtual void HandleGameTimeScaleChanged (float val)
		{
			if (animator == null)
				return;
			
			// A time scale of zero saves the current state and its normalized time, then shows
			// idle. The next non-zero scale resumes from the saved point only if something was
			// saved.
			if (Mathf.Approximately(val, 0))
			{
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo (0).fullPathHash;
				prevAnimTime 	= animator.GetCurrentAnimatorStateInfo (0).normalizedTime;
				animator.Play ("idle");
			}
			else if (prevAnimNameHash != -1) 
			{
				animator.Play (prevAnimNameHash, 0, prevAnimTime);
				prevAnimNameHash = -1;
				prevAnimTime 	= 0;
			}
		}

		int animationBeforeStun;

		public virtual void StopBeforeStun ()
		{
			isRunPaused		= true;
			isStunned 		= true;
			Schedule.RemoveAction(RunToHouse);
			animationBeforeStun = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
			animator.Play("idle");
		}
		public virtual void DoStun ()
		{
			if (unitType == ResourceType.Res_Worker) {
				animator.Play ("Stun");
			} else if (unitType == ResourceType.Res_Wizard) {
				animator.Play ("idle");
			}
			if (effect_stun) {
				effect_stun.SetActive (true);
			}
			// After the stun, the unit clears its stun flags and restores the saved animation. If
			// it is free with no run in progress, it walks home, because the scheduled return was
			// removed in StopBeforeStun.
			Schedule.Action (() =>  
			{
				isStunned 				= false;
				if (effect_stun) {
					effect_stun.SetActive (false);
				}
				isRunPaused 			= false;
				animator.Play (animationBeforeStun);
				if (isFree && curRunCoroutine == null)
				{
					RunToHouse ();
				}
			}, 5, true);
		}
	}

}
