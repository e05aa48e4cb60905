/*
 * Moves a gremlin back and forth along the path points from its EnemyInfo, pausing where a point
 * has a delay. It can grab one Obstacle as a resource, shown by an icon while carried. A Fireman
 * interrupts it through PrepareForFireman and FiremanReached, and then RunToSpawnPoint sends it
 * home. It also goes home by itself after it has reversed direction twice. On DeInit it destroys
 * any carried resource and reports to EnemyManager whether a fireman caught it.
 */
namespace TimeManagerEngine
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;

	public class Gremlin : BaseMoveableObject
	{
		private const string kRunAnimationName = "Run";
		private const string kIdleAnimationName = "Idle";
		private const string kPickUpAnimationName = "PickUp";
		private const string kReturnToSpawnAnimationName = "ReturnToSpawn";

		public EnemyManager.EnemyInfo	info; // описание данных о враге...
		
		public GremlinCollider			aCollider;
		public int						curPathPointInd;
		
		private List<EnemyManager.EnemyPathPoint>	pathPoints;
		/// <summary>
		/// Direction of travel along pathPoints: +1 forward, -1 backward; flipped at each end of a
		/// non-looping path.
		/// </summary>
		private int pathDeltaInd = 1;

		private const int kPassCount = 1;

		public tk2dBaseSprite m_ResourceIcon;

		/// <summary>
		/// Counts direction reversals; the gremlin leaves once this exceeds kPassCount.
		/// </summary>
		private int m_CurrentPassCount;

		private AudioSource m_GremlinAudio;

		/// <summary>
		/// True between TakeResource and the PickUpResource call that finishes the pick-up.
		/// </summary>
		private bool m_IsResourcePickUp;
		private Obstacle m_CurrentResource;
		/// <summary>
		/// Cleared after a resource is dropped, so a gremlin that was caught never takes another
		/// one.
		/// </summary>
		private bool m_IsCanTakeResource = true;

		protected override void Start ()
		{
			m_GremlinAudio = GetComponent<AudioSource>();
			HandleOnSoundsVolumeChanged();
			m_ResourceIcon.gameObject.SetActive(false);

			base.Start ();
			
			// Copied, because one-shot points are removed from this list during the run.
			pathPoints = new List<EnemyManager.EnemyPathPoint>(info.path.points);
			curPathPointInd = 0;
			Vector3 pos = pathPoints[0].point.PointPosition;
			pos.z = BaseMoveableObject.WorkersLayer.z;
			SetPosition (pos);
			
			StartRunToNextPoint();
			wqGlobalSingletonBehaviour<AppTimer>.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;

			// Parents the fake work point to the model, so a fireman's target point moves with the
			// gremlin.
			fakeWorkPoint.visualPoint.parent = modelTransfrom;
			fakeWorkPoint.visualPoint.localPosition = new Vector3(-5f, 10f, 20f);
		}

		void OnEnable()
		{
			uiItem.OnClick += HandleOnClick;
			Player.I.event_sound_volume_changed += HandleOnSoundsVolumeChanged;
		}
		
		void OnDisable()
		{
			uiItem.OnClick -= HandleOnClick;
			Player.I.event_sound_volume_changed -= HandleOnSoundsVolumeChanged;
		}
		
		void OnDestroy()
		{
			if (wqLocalSingletonBehaviour<ActionsQueueManager>.Inited) {
				wqLocalSingletonBehaviour<ActionsQueueManager>.I.RemoveAction(ActionType.Act_Obj_Demolish, this);
			}
			if (wqGlobalSingletonBehaviour<AppTimer>.I != null) {
				wqGlobalSingletonBehaviour<AppTimer>.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
			}
		}
		
		public void HandleOnSoundsVolumeChanged()
		{
			m_GremlinAudio.volume = Player.I.SoundVolume / 100f;
		}
		
		private void HandleOnClick ()
		{
			wqLocalSingletonBehaviour<GameLogicManager>.I.SelectObject (this);
		}

		protected override void OnPathPointChanged ()
		{
			base.OnPathPointChanged ();
		}

		/// <summary>
		/// Animator state saved when game time stops; -1 means nothing is saved.
		/// </summary>
		protected int prevAnimNameHash = -1;
		protected float prevAnimTime = 0f;
		
		private bool isWaitingForFireman = false; // признак того, что мы ждем когда к нам придет пожарник, и мы больше трогать ничего не нужно...



		/// <summary>
		/// Every finished path leg calls this again through the StartRunToObject callback, which
		/// forms the patrol loop.
		/// </summary>
		void StartRunToNextPoint ()
		{
			if (isWaitingForFireman)
			{
				return;
			}

			if (coroutine_RunToNextPoint != null)
				StopCoroutine(coroutine_RunToNextPoint);
			
			coroutine_RunToNextPoint = RunToNextPoint ();
			StartCoroutine(coroutine_RunToNextPoint);
		}
		
		private IEnumerator coroutine_RunToNextPoint;
		
		IEnumerator RunToNextPoint ()
		{
			// A single-point path has nowhere to go, so the gremlin only plays the run animation.
			if (pathPoints.Count == 1)
			{
				PlayAnimation (ActionType.Act_None, kRunAnimationName);
				yield break;
			}
			
			// если на текущей точке (pathPoints[curPathPointInd].point) была добавлена задержка, то начинаем именно с нее,
			// а если задержка равна нулю - то переходим к следующей точке
			if (pathPoints [curPathPointInd].delay != 0) {
				PlayAnimation (ActionType.Act_None, kRunAnimationName);
				yield return new WaitForSeconds (pathPoints [curPathPointInd].delay);
			}

			while (isRunPaused) {
				yield return new WaitForFixedUpdate();
			}

			// for fireman
			if (isWaitingForFireman) {
				yield break;
			}

			var curPoint = pathPoints [curPathPointInd].point;
			
			// for oneShot point
			if (pathPoints [curPathPointInd].isOneShot) {
				// Removing the point makes the same index refer to the following point, so the
				// index is not advanced.
				pathPoints.RemoveAt (curPathPointInd);
			} else {
				curPathPointInd += pathDeltaInd;
			}
			
			// змейка
			if (curPathPointInd == pathPoints.Count && pathPoints[pathPoints.Count - 1].point == pathPoints[0].point) {
				curPathPointInd = 1;
			}
			
			// At an end the direction flips and the index steps back two. With 4 points going
			// forward, 4 becomes 2 with delta -1; going back, -1 becomes 1 with delta +1. The
			// second flip makes m_CurrentPassCount 2, which exceeds kPassCount, so the gremlin
			// heads home.
			if (curPathPointInd == pathPoints.Count && pathDeltaInd == 1
			    || curPathPointInd == -1 && pathDeltaInd == -1) {
				pathDeltaInd *= -1;
				curPathPointInd += pathDeltaInd * 2;

				++m_CurrentPassCount;

				if (m_CurrentPassCount > kPassCount) {
					if (coroutine_RunToNextPoint != null)
						StopCoroutine(coroutine_RunToNextPoint);
					
					RunToSpawnPoint();
					yield break;
				}
			}
			
			var nextPoint = pathPoints[curPathPointInd].point;
			// The current point becomes the start, so GetPathToPoint routes from it to the next
			// point.
			ObjectPathPoint = curPoint;
			curPath = GetPathToPoint(nextPoint);
			
			StartRunToObject(StartRunToNextPoint, curPath, null);
		}
		
		public void PrepareForFireman ()
		{
			isWaitingForFireman = true;
			
			if (coroutine_RunToNextPoint != null) {
				StopCoroutine(coroutine_RunToNextPoint);
			}

			PlayAnimation (ActionType.Act_None, kIdleAnimationName);
			isRunPaused = true;
			
			// A pick-up still in progress is abandoned: the resource's collider is turned back on
			// and the resource is forgotten, so it stays in the world.
			if (IsHaveResource && m_IsResourcePickUp) {
				m_CurrentResource.GetComponent<Collider>().enabled = true;
				m_CurrentResource = null;
			}
		}
		
		public void FiremanReached (Fireman fireman)
		{
			isWaitingForFireman = true;
			
			if (coroutine_RunToNextPoint != null) {
				StopCoroutine(coroutine_RunToNextPoint);
			}
			isRunPaused = true;
			PlayAnimation (ActionType.Act_None, kIdleAnimationName);
			
			fireman.OnGremlinReached (this);
			// Turns off both colliders so the gremlin can no longer be clicked or selected.
			aCollider.enabled = false;
			uiItem.GetComponent<Collider>().enabled = false;
			LookAt (fireman.transform.position);
		}
		
		public void RunToSpawnPoint ()
		{
			if (isWaitingForFireman)
				DropResource();

			isRunPaused = false;
			aCollider.gameObject.SetActive (false);
			uiItem.gameObject.SetActive (false);
			
			curPath = GetPathToPoint (info.path.points [0].point);
			
			// The gremlin is deinitialised 0.1 s after it reaches the first point of its original
			// path.
			StartRunToObject (() => DeInit(true, 0.1f), curPath, null);
			animator.Play(kReturnToSpawnAnimationName);
		}
		
		void HandleGameTimeScaleChanged (float val)
		{
			if (animator == null)
				return;
			
			// On pause it stores the state hash and normalized time and plays Idle; on resume it
			// replays that state from the stored time and clears the store.
			if (Mathf.Approximately(val, 0f)) {
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
				prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				animator.Play(kIdleAnimationName);
			} else if (prevAnimNameHash != -1) {
				animator.Play (prevAnimNameHash, 0, prevAnimTime);
				prevAnimNameHash = -1;
				prevAnimTime = 0f;
			}
		}
		
		#region Poolable

		public override bool DeInit (bool destroy, float destroyDelay)
		{
			// Destroyed before base DeInit, so a resource that was not returned is never left
			// behind.
			DestroyResource();
			
			var res = base.DeInit (destroy, destroyDelay);
			// Tells EnemyManager whether this gremlin was caught by a fireman or left on its own.
			wqLocalSingletonBehaviour<EnemyManager>.I.HandleEnemyDestroyed (this, isWaitingForFireman);

			return res;
		}

		#endregion

		public bool IsHaveResource { get { return m_CurrentResource != null; } }
		public bool IsCanTakeResource { get { return !IsHaveResource && m_IsCanTakeResource; } }
		
		public void TakeResource (Obstacle _resource)
		{
			if(!IsCanTakeResource)
				return;

			// Pauses movement until PickUpResource resumes it; disabling the resource's collider
			// stops others from targeting it meanwhile.
			isRunPaused = true;
			PlayAnimation (ActionType.Act_None, kPickUpAnimationName);
			HandleOnSoundsVolumeChanged();
			m_GremlinAudio.Play();
			
			m_CurrentResource = _resource;
			m_CurrentResource.GetComponent<Collider>().enabled = false;
			
			m_IsResourcePickUp = true;
		}

		public void PickUpResource()
		{
			if(m_CurrentResource == null)
				return;

			m_CurrentResource.gameObject.SetActive(false);
			m_CurrentResource.gameObject.transform.parent = this.gameObject.transform;
			m_CurrentResource.gameObject.transform.localPosition = Vector3.zero;
			m_ResourceIcon.gameObject.SetActive(true);
			// The icon copies the name of the resource's current sprite.
			m_ResourceIcon.SetSprite(m_CurrentResource.spriteObject.CurrentSprite.name);

			isRunPaused = false;
			m_IsResourcePickUp = false;
		}

		private void DropResource()
		{
			// Nothing is paid out while a pick-up is unfinished.
			if(m_IsResourcePickUp)
				return;
			
			if (!IsHaveResource)
				return;
			
			var reward = new ResourcesAmount();
			
			// An altar-made resource pays the altar reward for its type; any other pays its
			// creator's product reward.
			if(m_CurrentResource.creator == ObjectType.Obj_Altar)
				reward.AddResources(wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetAltarReward(m_CurrentResource.ObjectType));
			else
				reward.AddResources(wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetReward(m_CurrentResource.creator, ActionType.Act_Res_Product));
			
			m_IsCanTakeResource = false;
			
			m_ResourceIcon.gameObject.SetActive(false);
			Player.I.AddResources(reward, this.transform.position);
			
			DestroyResource();
		}
		
		private void DestroyResource()
		{
			if(!IsHaveResource)
				return;

			m_CurrentResource.DeInit(true, 0);
			m_CurrentResource = null;
		}
	}
}
