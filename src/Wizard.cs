/*
 * Performs build, upgrade and obstacle-removal actions with a cast animation instead of the base
 * unit's work animation. It spawns a temporary particle effect at its target and schedules death
 * animations for Sleepyhead and Troll targets. The cast animation's speed is scaled so that one
 * clip spans the action time divided by the work-speed boost. CastEffectEnded sets the flag that
 * stops work, and completion marks the unit free and sends it home.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine {
	public class Wizard : Unit {

		public ParticleSystem effect_cast;
		public AnimationClip castClip;

		protected override void OnWorkComplete ()
		{
			needToReturnHomeAfterWork 	= true;
			isFree 						= true;
			base.OnWorkComplete ();
		}

		protected override IEnumerator AnimateWork (float duration, System.Action callback)
		{
			objectToWorkHaveAnimation 		= false;
			return base.AnimateWork (duration, callback);
		}

		public void SpawnCastEffect ()
		{
			var eff 					= Object.Instantiate (effect_cast.gameObject).GetComponent<ParticleSystem> ();
			eff.transform.position 		= target.transform.position + new Vector3 (0, 0, -10);
			eff.gameObject.SetActive 	(true);

			eff.Clear ();
			eff.Play ();
			// The spawned copy removes itself after four seconds, so repeated casts do not pile up
			// effects.
			Destroy (eff.gameObject, 4);

			if (target is Sleepyhead) {
				Schedule.Action (() => (target as Sleepyhead).PlayDeathAnim(), 0.1f, true);
			}

			if (target is Troll) {
				Schedule.Action (() => (target as Troll).PlayDeathAnim(), 0.1f, true);
			}

		}
		public void CastEffectEnded ()
		{
			needToStopWork				= true;
		}
		public override float GetAnimationSpeed (int animNameHash)
		{
			var druidCast = Animator.StringToHash("Base Layer.druidCast");

			if (animNameHash == druidCast) {
				var animTime 	= ObjectsDataManager.I.GetActionTime (target.ObjectType, currentAction);
				animTime 		/= BoostsManager.I.WorkSpeedCoeff;
				// Example: a 2 s clip, an 8 s action time and a boost of 2 give 8 / 2 = 4 s, so
				// the speed is 2 / 4 = 0.5.
				return castClip.length / animTime;
			} 
			return base.GetAnimationSpeed (animNameHash);
		}

		protected override string GetAnimationNameAndEnableObjects (ActionType action, string animName =null)
		{
			string nextAnimationName = null;
			// Any other action falls through to the base unit's choice.
			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade || action == ActionType.Act_Obst_Remove) {
				nextAnimationName = "druidCast";
			}
			if (string.IsNullOrEmpty (nextAnimationName)) {
				nextAnimationName = base.GetAnimationNameAndEnableObjects (action, animName);
			}
			return nextAnimationName;
		}

		/// <summary>
		/// The body is empty, so this unit plays no sound for its actions.
		/// </summary>
		protected override void CallSoundAccordingToAction (ActionType action)
		{
		}
	}
}
