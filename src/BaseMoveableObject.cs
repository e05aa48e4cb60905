/*
 * Moves a map object along a route of path-graph points frame by frame in a coroutine, turning its
 * model toward each segment and driving its animator. GetPathToObject and GetPathToPoint build the
 * route, StartRunToObject runs it, and RunToObject walks it, handling portal, cableway and fern
 * points, then calls a callback on arrival. The run coroutine and the public SetPause and
 * ContinueRunAnimation share the isRunPaused and isRunContinued flags. PlayAnimation chooses a
 * clip and sets its playback speed by state hash, scaled by boost coefficients for Unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMoveableObject : BaseObject
	{
		#region var
		/// <summary>
		/// Added to every path point position while running, so movers travel at this z offset from
		/// the graph points.
		/// </summary>
		public static readonly Vector3	WorkersLayer	= new Vector3 (0.0f, 0.0f, 200.0f);

		[Header("BaseMoveableObject Fields")]
		public Transform	modelTransfrom;
		public GameObject	modelShadow;
		public Animator		animator;

		protected static readonly float RunSpeed = 500f;
		protected static readonly float DefaultAnimatorSpeed = 1.75f;

		// run fields
		protected IEnumerator			curRunCoroutine;
		[HideInInspector] public BaseObject		target;
		protected bool					isRunPaused		= false;
		protected bool					isRunContinued	= false;
		protected PathInfo				curPath			= new PathInfo ();
		#endregion
		#region properties
		/// <summary>
		/// Distance per game second, multiplied by AppTimer's gameDTime each frame: 500 by default,
		/// 500 times MovementSpeedCoeff for a Unit (coefficient 1.2 gives 600), and 250 for a
		/// Gremlin.
		/// </summary>
		protected float curRunSpeed
		{
			get {
				if (this is Unit) {
					return RunSpeed * BoostsManager.I.MovementSpeedCoeff;
				} else if (this is Chest) {
					return RunSpeed;
				} else if (this is Gremlin) {
					return RunSpeed *.5f;
				}
				return RunSpeed;
			}
		}
		#endregion

		protected virtual PathInfo GetPathToObject (BaseObject obj)
		{
			return GetPathToPoint (obj.ObjectPathPoint);
		}

		/// <summary>
		/// Replaces the graph's first node with a fake point of ID -1 at the object's real x and y,
		/// using the next node's z. Example: [A, B, C] becomes [fake, B, C]. The calculated path
		/// needs at least two points, because path[0] is read after the removal.
		/// </summary>
		protected virtual PathInfo GetPathToPoint (PathPoint point)
		{
			PathInfo path = PathGraph.I.CalculatePath (this.ObjectPathPoint, point, false);
			path.RemoveAt (0);
			PathPoint fakeStartPoint = new PathPoint ();
			fakeStartPoint.PointID = -1;
			Vector3 startPoint = this.transform.position;
			startPoint.z = path [0].PointPosition.z;
			fakeStartPoint.PointPosition = startPoint;
			path.Insert (0, fakeStartPoint);
			return path;
		}

		/// <summary>
		/// Only one run exists at a time, and a replaced run never reaches its callback.
		/// </summary>
		protected void StartRunToObject (System.Action callback, PathInfo path, BaseObject obj)
		{
			if (curRunCoroutine != null)
				StopCoroutine (curRunCoroutine);
			curRunCoroutine = RunToObject (callback, path, obj);
			StartCoroutine (curRunCoroutine);
		}

		/// <summary>
		/// Each frame it steps toward the current target point. After passing that point on x or y,
		/// it pops the next point from the copied path. When the path is empty, it snaps to the
		/// last point, looks at obj, calls the callback and adopts obj's path point.
		/// </summary>
		protected IEnumerator RunToObject (System.Action callback, PathInfo path, BaseObject obj)
		{
			Vector3 direction	= Vector3.zero;
			Vector3 endPos		= Vector3.zero;
			Vector3 nextPos		= Vector3.zero;
			bool isNextPnt		= true;
			PlayAnimation (ActionType.Act_None);
			// Copy, so the RemoveAt calls below leave the caller's curPath intact.
			path = new PathInfo (path);//create copy insted link
			endPos = path [path.Count - 1].PointPosition + WorkersLayer;
			float curDistance = Vector3.Distance (this.transform.position, path [1].PointPosition + WorkersLayer);
			float distanceFromFirstPoint = Vector3.Distance (path [0].PointPosition + WorkersLayer, path [1].PointPosition + WorkersLayer);
			// A fake start point of ID -1 is never recorded as the object's path point.
			if (path [0].PointID != -1)
				ObjectPathPoint = path [0];
			path.RemoveAt (0);
			isNextPnt = true;
			// Exact equality with endPos rarely holds, so the usual exit is the break taken after
			// the path runs out.
			while (this.transform.position != endPos) {
				yield return new WaitForEndOfFrame ();
				// Set by SetPause and also by the fern wait below, which clears it in
				// CheckObstacleRemoved.
				while (isRunPaused) {
					yield return new WaitForEndOfFrame ();
				}
				// Restarts the run clip once after another animation replaced it during the run.
				if (isRunContinued) {
					PlayAnimation (ActionType.Act_None);
					isRunContinued = false;
				}

				// A new target is taken only after the overshoot test below has flagged the
				// current one as reached.
				if (isNextPnt) {
					isNextPnt = false;
					if (path.Count > 0) {
						//portal
						if (path.Count > 1 && path [0].IsActivatedPortalPoint && !path [1].IsActivatedPortalPoint) {
							var portal = path [0].PointObjects.FirstOrDefault (x => x.IsPortal) as Portal;
							if (portal != null) {
								portal.HandleMoveableObjectEnteredOtherPortal (this);
								path.RemoveAt (0);
							}
						}
						//vine
						if (path.Count > 1 && path [0].IsRepairedCablewayPoint && !path [1].IsRepairedCablewayPoint) {
							var cableway = path [0].PointObjects.FirstOrDefault (x => x.IsCableway) as Cableway;
							if (cableway != null) {
								cableway.HandleMoveableObjectEnteredOtherPortal (this);
								path.RemoveAt (0);
							}
						}
						//fern
						if (path [0].IsObstaclePoint) {
							// A Fireman opens a closed fern and keeps going. Any other mover idles
							// with the run paused until the fern opens or is destroyed.
							Obstacle fern = path [0].PointObjects.Find (obstacle => obstacle.ObjectType == ObjectType.Obst_Fern01) as Obstacle;
							if (fern && !fern.IsOpened) {
								if (this is Fireman)
									fern.FernOpened ();
								else {
									PlayAnimation (ActionType.Act_None, "idle");
									isRunPaused = true;
									yield return StartCoroutine (CheckObstacleRemoved (fern));
								}
							}
						}
						nextPos = path [0].PointPosition + WorkersLayer;
						direction = nextPos - this.transform.position;
						if (path [0].PointID != -1)
							ObjectPathPoint = path [0];
						direction.Normalize ();
						path.RemoveAt (0);
						// The angle from +Y is 0 to 180 degrees, negated when heading left: (1,0)
						// gives 90, (-1,0) gives -90, (0,-1) gives 180.
						float angle = Mathf.Acos (Vector3.Dot (direction, Vector3.up)) * Mathf.Rad2Deg;
						if (direction.x < 0.0f)
							angle *= -1.0f;
						modelTransfrom.localEulerAngles = new Vector3 (0.0f, angle, 0.0f);
					} else {
						SetPosition (endPos);
						if (obj != null)
							LookAt (obj.transform.position);
						break;
					}
				}
				// At speed 500 and a frame delta of 0.016, each frame advances 8 units along the
				// direction.
				SetPosition (this.transform.position + direction * curRunSpeed * AppTimer.I.gameDTime);
				// The target counts as reached once the position passes it on either axis in the
				// travel direction. A zero x and y direction, from two points at the same spot,
				// advances straight away.
				if ((direction.x > 0.0f && this.transform.position.x > nextPos.x) ||
                    (direction.x < 0.0f && this.transform.position.x < nextPos.x) ||
					(direction.y > 0.0f && this.transform.position.y > nextPos.y) ||
					(direction.y < 0.0f && this.transform.position.y < nextPos.y) ||
					(Mathf.Approximately(direction.x, 0f) && Mathf.Approximately(direction.y, 0))) {
					isNextPnt = true;
				}
			}
			// The callback runs before ObjectPathPoint takes obj's point, so a callback that
			// starts a new run sees the last route point.
			if (callback != null)
				callback ();
			if (obj != null && obj.ObjectPathPoint.PointID != -1)
				ObjectPathPoint = obj.ObjectPathPoint;
            isRunContinued = false;
		}

		/// <summary>
		/// Polls once per frame, and also ends when the obstacle has been destroyed.
		/// </summary>
		IEnumerator CheckObstacleRemoved (Obstacle targetObstacle)
		{
			while (targetObstacle && !targetObstacle.IsOpened) {
				yield return null;
			}
			isRunPaused = false;
			PlayAnimation (ActionType.Act_None, null);
		}

		/// <summary>
		/// Only the x and y offset counts, since the z is forced to the workers layer first.
		/// </summary>
		protected void LookAt (Vector3 pos)
		{
			Vector3 dir = pos;
			dir.z = WorkersLayer.z;
			dir -= this.transform.position;
			dir.Normalize ();
			float angle = Mathf.Acos (Vector3.Dot (dir, Vector3.up)) * Mathf.Rad2Deg;
			if (dir.x < 0.0f)
				angle *= -1.0f;
			modelTransfrom.localEulerAngles = new Vector3 (0.0f, angle, 0.0f);
		}

		protected virtual void SetPosition (Vector3 pos)
		{
			this.transform.position = pos;
		}

		// animation
		protected virtual void PlayAnimation (ActionType action, string animName = null)
		{
			// Subclasses reset extra objects first, then pick the clip name (which may enable
			// objects), so the speed and sound follow the final name.
			ResetAnimationRelatedObjects ();
			animName = GetAnimationNameAndEnableObjects (action, animName);
			animator.speed = GetAnimationSpeed (animName);
			animator.Play (animName);
			CallSoundAccordingToAnimation (animName);
		}

		protected virtual void CallSoundAccordingToAnimation (string animName)
		{
		}

		/// <summary>
		/// The hash of "Base Layer." plus the name matches AnimatorStateInfo.fullPathHash for
		/// states on the base layer.
		/// </summary>
		public float GetAnimationSpeed (string animName)
		{
			return GetAnimationSpeed (Animator.StringToHash ("Base Layer." + animName));
		}

		public float GetAnimationSpeed (AnimatorStateInfo anim)
		{
			return GetAnimationSpeed (anim.fullPathHash);
		}

		/// <summary>
		/// For a Unit, Run scales with MovementSpeedCoeff, idle stays at 1.75, and other clips
		/// scale with WorkSpeedCoeff, so a coefficient of 2 gives 3.5. Other movers always get
		/// 1.75.
		/// </summary>
		virtual public float GetAnimationSpeed (int animNameHash)
		{
			if (this is Unit) {
				if (animNameHash == Animator.StringToHash ("Base Layer.Run")) {
					return DefaultAnimatorSpeed * BoostsManager.I.MovementSpeedCoeff;
				} else if (animNameHash != Animator.StringToHash ("Base Layer.idle")) {
					return DefaultAnimatorSpeed * BoostsManager.I.WorkSpeedCoeff;
				}				
			}
			return DefaultAnimatorSpeed;
		}

		protected virtual void ResetAnimationRelatedObjects ()
		{
		}

		/// <summary>
		/// An explicit name wins. Otherwise obstacle removal plays "Hammer" and every other action
		/// plays "Run".
		/// </summary>
		protected virtual string GetAnimationNameAndEnableObjects (ActionType action, string animName = null)
		{
			if (!string.IsNullOrEmpty (animName)) {
				return animName;
			}
			if (action == ActionType.Act_Obst_Remove)
				return "Hammer";
			else
				return "Run";
		}


		protected virtual void Start ()
		{
			isRunPaused = false;
		}
		#region Methods
		/// <summary>
		/// Hides or shows the model and its shadow together, without stopping movement.
		/// </summary>
		public void SetVisibleCharacterModel (bool val)
		{
			modelTransfrom.gameObject.SetActive (val);
			modelShadow.SetActive (val);
		}

		/// <summary>
		/// Takes effect at the run loop's next frame, and holds it there until cleared.
		/// </summary>
		public void SetPause (bool paused)
		{
			isRunPaused = paused;
		}

		/// <summary>
		/// Consumed by RunToObject, which replays the run clip once and clears the flag.
		/// </summary>
		public void ContinueRunAnimation(){
			isRunContinued = true;
		}
		#endregion
	}
}
