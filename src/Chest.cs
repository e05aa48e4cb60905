/*
 * Runs an enemy chest back and forth along its EnemyManager path, loops its own audio, and kills
 * it after enough clicks. Start places it on the first path point and starts RunToNextPoint. That
 * routine picks the next point and passes StartRunToNextPoint as the arrival callback, so each leg
 * chains into the next. After more than kPassCount reversals it runs back to the spawn point and
 * deinitialises. Clicks blink the animator and finally fire the Dead trigger, and
 * ChestAnimationEvents relays DeadEvent to OnDead, which grants resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Chest : BaseMoveableObject
	{
		const string kDeadTriggerName = "Dead";
		const string kBlinkBoolName = "Blink";

		[Header("Chest Fields")]
		[SerializeField]
		private uint m_DeadClickCount = 3;
		/// <summary>
		/// Each reversal at a path end counts as a pass. The second reversal makes the count 2,
		/// which exceeds 1 and sends the chest home.
		/// </summary>
		const int kPassCount = 1;
		private int m_ClickCount;
		Coroutine m_CurrentBlinkRoutine;
		int m_CurrentPassCount;
		public EnemyManager.EnemyInfo info;
		public int curPathPointInd;
		private List<EnemyManager.EnemyPathPoint> pathPoints;
		/// <summary>
		/// +1 while walking forward through pathPoints and -1 while walking back.
		/// </summary>
		private int pathDeltaInd = 1;
		protected int prevAnimNameHash = -1;
		AudioSource m_ChestSource;
		/// <summary>
		/// OnEnable runs before Start and has already subscribed, so the -= then += keeps a single
		/// time-scale subscription.
		/// </summary>
		protected override void Start()
		{
			m_ChestSource = GetComponent<AudioSource>();
			base.Start();
			pathPoints = new List<EnemyManager.EnemyPathPoint>(info.path.points);
			this.curPathPointInd = 0;
			if (pathPoints.Count > 0)
			{
				Vector3 pos = pathPoints[0].point.PointPosition;
				pos.z = WorkersLayer.z;
				this.SetPosition(pos);
			}
			StartRunToNextPoint();
			AppTimer.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
			AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
		}

		/// <summary>
		/// Restarts the chest's clip whenever it has stopped, applying the current volume first.
		/// </summary>
		void Update()
		{
			if(m_ChestSource.isPlaying == true)
			{
				return;
			}
			HandleOnSoundsVolumeChanged ();
			m_ChestSource.Play ();
		}

		void OnEnable()
		{

			AudioManager.I.PlaySound(AudioClipId.sound_chest_laugh, 0f);
			this.uiItem.OnClick += HandleOnClick;
			Player.I.event_sound_volume_changed += HandleOnSoundsVolumeChanged;
			AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
		}

		void OnDisable()
		{
			this.uiItem.OnClick -= HandleOnClick;
			Player.I.event_sound_volume_changed -= HandleOnSoundsVolumeChanged;
			AppTimer.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
			//enemy destroyed if destroed by obj(parent of obj)
			if (EnemyManager.Inited)
				EnemyManager.I.HandleEnemyDestroyed(this, false);
		}

		public void HandleOnSoundsVolumeChanged()
		{
			this.m_ChestSource.volume = Player.I.SoundVolume / 100.0f;
		}

		/// <summary>
		/// A scale of exactly zero pauses the chest's audio, and any other value resumes it.
		/// </summary>
		public void HandleOnTimeScale(float scale)
		{
			if(scale == 0)
			{
				this.m_ChestSource.Pause ();
			}
			else
			{
				this.m_ChestSource.UnPause ();
			}	
		}

		private void StartRunToNextPoint()
		{
			if (coroutine_RunToNextPoint != null)
				StopCoroutine(coroutine_RunToNextPoint);
			coroutine_RunToNextPoint = RunToNextPoint();
			StartCoroutine(coroutine_RunToNextPoint);
		}

		IEnumerator coroutine_RunToNextPoint;
		protected override void OnPathPointChanged()
		{
			base.OnPathPointChanged();
		}

		/// <summary>
		/// Example with points [P0, P1, P2] going forward from index 0. The index reaches 3, the
		/// direction flips to -1 and the index becomes 1, which is pass 1. Coming back, the index
		/// reaches -1, flips to +1 and becomes 1, which is pass 2, so the chest runs home.
		/// </summary>
		IEnumerator RunToNextPoint()
		{
			if (this.pathPoints.Count <= 0)
				yield break;
			if (this.pathPoints.Count == 1)
			{
			    PlayAnimation(ActionType.Act_None);
				yield break;
			}
			//delay
			if (this.pathPoints[curPathPointInd].delay != 0)
			{
			    PlayAnimation(ActionType.Act_None);
			    yield return new WaitForSeconds(this.pathPoints[curPathPointInd].delay);
			}

			while (this.isRunPaused)
				yield return new WaitForFixedUpdate();
			
			PathPoint curPoint = this.pathPoints[curPathPointInd].point;
			// A one-shot point is removed without moving the index, so the index then points at
			// the following entry.
			if (this.pathPoints[curPathPointInd].isOneShot)
				this.pathPoints.RemoveAt(curPathPointInd);
			else
				this.curPathPointInd += pathDeltaInd;
			// On a closed path whose last point equals the first, the index wraps to 1 to skip the
			// duplicate, so no reversal and no pass is counted.
			if (this.curPathPointInd == this.pathPoints.Count &&
				this.pathPoints[this.pathPoints.Count - 1].point == this.pathPoints[0].point)
			{
				this.curPathPointInd = 1;
			}
			if ((this.curPathPointInd == this.pathPoints.Count && pathDeltaInd == 1) ||
				(this.curPathPointInd == -1 && pathDeltaInd == -1))
			{

				//DumbPath relatedLogic
				this.pathDeltaInd *= -1;
				this.curPathPointInd += pathDeltaInd * 2;
				m_CurrentPassCount++;

				if (m_CurrentPassCount > kPassCount)
				{
					if (coroutine_RunToNextPoint != null)
						StopCoroutine(coroutine_RunToNextPoint);
					RunToSpawnPoint();
					yield break;
				}
			}
			PathPoint nextPoint = this.pathPoints[this.curPathPointInd].point;

			//start run
			this.ObjectPathPoint = curPoint;
			this.curPath = GetPathToPoint(nextPoint);
			StartRunToObject(StartRunToNextPoint, this.curPath, null);
		}

		/// <summary>
		/// Hiding the UI item stops further clicks. The chest runs to the first original path
		/// point, then calls DeInit with a 0.1 second delay.
		/// </summary>
		public void RunToSpawnPoint()
		{
			isRunPaused = false;
			uiItem.gameObject.SetActive(false);
			curPath = GetPathToPoint(info.path.points[0].point);
			StartRunToObject(() => { DeInit(true, 0.1f); }, curPath, null);
		}

		/// <summary>
		/// At zero time scale it stores the current state hash and normalized time and shows idle.
		/// At the next non-zero scale it resumes that state from the stored time.
		/// </summary>
		void HandleGameTimeScaleChanged(float val)
		{
			if (animator == null) {
				return;
			}
			if (Mathf.Approximately(val, 0f)) {
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
				prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				animator.Play("idle");
			} else if (prevAnimNameHash != -1) {
				animator.Play(prevAnimNameHash, 0, prevAnimTime);
				prevAnimNameHash = -1;
				prevAnimTime = 0f;
			}
		}

		protected float prevAnimTime;

		void HandleOnClick ()
		{
			this.m_ClickCount += 1;
			if(this.m_CurrentBlinkRoutine != null)
			{
				StopCoroutine(this.m_CurrentBlinkRoutine);
			}
			this.m_CurrentBlinkRoutine = StartCoroutine(this.BlinkRoutine());
			Debug.Log("Dead " + this.m_ClickCount);
			// The trigger fires once the count exceeds m_DeadClickCount - 1. Earlier clicks only
			// play the click sound.
			if (this.m_ClickCount > this.m_DeadClickCount - 1) {
				animator.SetTrigger(kDeadTriggerName);
			}
			else {
				AudioManager.I.PlaySound (AudioClipId.sound_chest_click, 0.0f);
			}
		}

		/// <summary>
		/// Sets the Blink bool for a single frame.
		/// </summary>
		IEnumerator BlinkRoutine ()
		{
			animator.SetBool(kBlinkBoolName, true);
			yield return null;
			animator.SetBool(kBlinkBoolName, false);
		}

		/// <summary>
		/// Random.Range(3, 7) with int arguments yields 3 to 6 for each resource.
		/// </summary>
		public void OnDead()
		{
			AudioManager.I.PlaySound(AudioClipId.sound_chest_die, 0.0f);
			var res = new ResourcesAmount();
			res.food = UnityEngine.Random.Range(3, 7);
			res.gem = UnityEngine.Random.Range(3, 7);
			res.stone = UnityEngine.Random.Range(3, 7);
			res.wood = UnityEngine.Random.Range(3, 7);
			Player.I.AddResources(res, gameObject.transform.position);
			this.DeInit (true, 0.0f);
		}
	}

	/// <summary>
	/// Forwards DeadEvent calls to the linked chest's OnDead, which grants resources and
	/// deinitialises it.
	/// </summary>
	public class ChestAnimationEvents : MonoBehaviour
	{
		[SerializeField]
		private Chest m_Target;
		void DeadEvent()
		{
			this.m_Target.OnDead();
		}
	}
}
