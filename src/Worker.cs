/*
 * Specializes Unit for workers that carry tools and a resource bag. For each action it shows the
 * right tool and picks a matching animation. A job that yields resources shows the first
 * resource's icon and bag, then forces an immediate return home, so base OnWorkComplete pays out
 * through OnReturnedToHouse. Working on its own house also sends the worker straight home. The
 * Spawn_* methods are driven by WorkerAnimationEvents, which place effects at each tool's anchor.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine {
	public class Worker : Unit {
		public GameObject pick;
		public GameObject hammer;
		public GameObject axe;

		public GameObject bag;

		public Transform pickEffectTransform;
		public Transform hummerEffectTransform;
		public Transform axeEffectTransform;

		public tk2dBaseSprite ico_res;

		protected override void Start ()
		{
			base.Start ();
			pick.SetActive (false);
			hammer.SetActive (false);
			axe.SetActive (false);
			ico_res.gameObject.SetActive (false);

			// Registering the tools and the bag lets the base class hide all of them together
			// before each new trip.
			animationRelatedObjects.Add (pick);
			animationRelatedObjects.Add (hammer);
			animationRelatedObjects.Add (axe);
			animationRelatedObjects.Add (bag);
		}

		public override void StartRunToWorkObject (BaseObject objTowork)
		{
			ico_res.gameObject.SetActive (false);
			bag.SetActive (false);
			base.StartRunToWorkObject (objTowork);
		}

		/// <summary>
		/// This empty override means workers run no extra per-animation sound logic through this
		/// hook.
		/// </summary>
		protected override void CallSoundAccordingToAnimation(string animName)
		{
		
		}

		protected override void OnWorkComplete()
		{
			// This reward is computed only to choose the icon and whether to go home. The reward
			// actually paid is built again in base OnWorkComplete.
			var reward = GameLogicManager.I.GetReward (currentAction, target);

			if (target.IsResource) {
				AudioManager.I.PlaySound (AudioClipId.sound_resources_picked, 0f);
			}

			if (reward.haveResources) {
				// Scans resource indices from 0 up to Res_Gem and uses the first non-zero one, so
				// only one icon is shown even when a reward mixes several resources. The sprite
				// name is the lowercased enum name.
				for (int type = 0; type <= (int)ResourceType.Res_Gem; type++) {
					if (reward [type] != 0) {
						var resType = (ResourceType)type;
						ico_res.SetSprite (resType.ToString ().ToLower ());
						break;
					}
				}
				ico_res.gameObject.SetActive (true);
				needToReturnHomeAfterWork = true;
				bag.SetActive (true);
			}

			if (objectHouse == target) {
				needToReturnHomeAfterWork = true;
			}
			// Both flags must be set before the base call, because base OnWorkComplete reads
			// needToReturnHomeAfterWork to decide whether to run home now.
			base.OnWorkComplete ();
		}

		/// <summary>
		/// Chooses a tool and animation by looking for substrings in the lowercased object type
		/// name. Because the branches run in order, the first match wins. That is why "wood"
		/// excludes "bigwood", which is handled later with the hammer.
		/// </summary>
		protected override string GetAnimationNameAndEnableObjects (ActionType action, string animName = null)
		{
			string nextAnimationName 	= null;
			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade) {
				hammer.SetActive (true);
				nextAnimationName		= "Hammer_2";
			} else if (action == ActionType.Act_Obst_Remove) {
				var strObjType 				= target.ObjectType.ToString ().ToLower ();
				if (strObjType.Contains("wood") && !strObjType.Contains("bigwood")) {
					axe.SetActive (true);
					nextAnimationName		= "Hammer";
				} else if (strObjType.Contains ("stone")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("swamp") || strObjType.Contains ("bridge01") || strObjType.Contains ("bridge02")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("pit")) {
					axe.SetActive (true);
					nextAnimationName		= "Hammer";
				} else if (strObjType.Contains ("bridge03") || strObjType.Contains ("bridge04")) {
					pick.SetActive (true);
					nextAnimationName		= "Pick";
				} else if (strObjType.Contains ("aircraft")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("beacon")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("bigwood")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("glider")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("gong")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("greatwall")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("helicopter")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("hermitage")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("hospital")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("hourglass")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("iceboulder")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("martialarts")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("offroad")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("pandastatue")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("redchest")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("shelter")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				} else if (strObjType.Contains ("support")) {
					hammer.SetActive (true);
					nextAnimationName		= "Hammer_2";
				}
			} else if (action == ActionType.Act_Obj_Work) {
				nextAnimationName			= "take";
			} else if (action == ActionType.Act_None && animName != "idle") {
				bag.SetActive (true);
			}
			// Actions or object names with no match here fall back to the base class for the
			// animation name.
			if (string.IsNullOrEmpty (nextAnimationName)) {
				nextAnimationName 			= base.GetAnimationNameAndEnableObjects (action, animName);
			}
			return nextAnimationName;
		}

		/// <summary>
		/// This is a scratch vector shared by the three spawn methods. Each copies its anchor
		/// position and moves only z by 20.
		/// </summary>
		private Vector3 effectPos = Vector3.zero;
		public void Spawn_PickEffect ()
		{	
			effectPos 						= pickEffectTransform.position;
			effectPos.z 					-= 20;
			EffectManager.I.CreateEffect(EffectType.kEffect_StoneDestruction, effectPos);
		}
		public void Spawn_HummerEffect ()
		{	
			effectPos 						= hummerEffectTransform.position;
			effectPos.z 					-= 20;
			EffectManager.I.CreateEffect(EffectType.kEffect_WorkSpark, effectPos);
		}
		public void Spawn_AxeEffect ()
		{	
			effectPos 						= axeEffectTransform.position;
			effectPos.z 					-= 20;
			EffectManager.I.CreateEffect(EffectType.kEffect_WoodDestruction, effectPos);
		}
	}
}
