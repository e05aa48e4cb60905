/*
 * Removes the kraken: DeInit records an achievement, plays the Death animation, disables the
 * collider, drops the kraken from its path point's object list and returns true without calling
 * the base DeInit. ActivateBridge waits 1.5 seconds, then hides the animator's object and enables
 * the render mesh renderer. PlayDeathAnim also disables the collider and UI item, spawns
 * butterflies after 0.1 seconds and starts the same bridge coroutine.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	public class Kraken : BaseMapObject
	{
		[SerializeField]
		private MeshRenderer render;
		[SerializeField]
		private Animator _animator;
		private Coroutine _bridgeCoroutine;

		#region Init
		public override void Init (ObjectType objType)
		{
			base.Init(objType);
		}

		#endregion

		private void PlayNextClip (tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip)
		{
		}

		public void PlayDeathAnim ()
		{
			GetComponent<Collider>().enabled = false;
			uiItem.enabled = false;
			StartCoroutine (DeathEffect (0.1f));
			_bridgeCoroutine = StartCoroutine(ActivateBridge());
		}

		public override bool DeInit(bool destroy, float destroyDelay)
		{
			AchievementManager.I.GetAchievement (this);

			_animator.Play("Death");
			_bridgeCoroutine = StartCoroutine(ActivateBridge());

			gameObject.GetComponent<Collider>().enabled = false;

			if (objectPathPoint != null)
				objectPathPoint.PointObjects.Remove (this);

			return true;
		}

		private IEnumerator ActivateBridge()
		{
			yield return new WaitForSeconds(1.5f);

			_animator.gameObject.SetActive(false);
			render.enabled = true;

			StopCoroutine(_bridgeCoroutine);
		}

		private IEnumerator DeathEffect (float delay)
		{
			yield return new WaitForSeconds (delay);

			EffectManager.I.CreateEffect (EffectType.kEffect_Butterflies, transform.position);
		}
	}
}
