/*
 * Pairs portals and teleports moveable objects between them. Each Init searches a static list
 * shared by all portals for an unpaired portal with the same additionalInfo_1 and
 * additionalInfo_2. On a match the two are linked and the partner leaves the list; otherwise this
 * portal waits in the list. A portal starts inactive when additionalInfo_1 is 1, and activating
 * one portal activates its partner too.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class Portal : BaseBuilding
	{
		[HideInInspector]
		public bool isActivated;

		private static List<Portal> portalsHaventOtherPortal = null;
		private Portal otherPortal;

		#region Init
		public override void Init(ObjectType objType)
		{	
			base.Init(objType);
			isActivated = additionalInfo_1 != 1;
			spriteObject.ForceCreateCollider();

			if (otherPortal == null)
			{
				FindOtherPortal();
			}
		}

		private void FindOtherPortal()
		{
			if (portalsHaventOtherPortal != null)
			{
				otherPortal =  portalsHaventOtherPortal.FirstOrDefault (x => x.additionalInfo_1.Equals (additionalInfo_1) && x.additionalInfo_2.Equals (additionalInfo_2));

				if (otherPortal != null) 
				{					
					otherPortal.otherPortal = this;
					portalsHaventOtherPortal.Remove(otherPortal);
					if (portalsHaventOtherPortal.Count == 0)
					{
						portalsHaventOtherPortal = null;
					}
					return;
				} 
			}

			if (portalsHaventOtherPortal == null)
			{
				portalsHaventOtherPortal = new List<Portal> ();
			}
			portalsHaventOtherPortal.Add (this);
		}
		#endregion
		#region Logic
		public void Activate ()
		{
			if (isActivated)
				return;

			Activate (true);

		}

		public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
		{
			if (!isActivated)
				return;

			// Moves the object onto this portal's fake work point while keeping the object's own z
			// depth.
			obj.transform.position = new Vector3 (fakeWorkPoint.visualPoint.position.x, fakeWorkPoint.visualPoint.position.y, obj.transform.position.z);

			CreateUnitTeleportedEffect ();
			otherPortal.CreateUnitTeleportedEffect ();
			AudioManager.I.PlaySound (AudioClipId.sound_portal);
		}

		private void CreateUnitTeleportedEffect ()
		{
			effectPos = transform.position + new Vector3 (0, 0, -100);
			effectPos.z -= 20;
			effect = EffectManager.I.CreateEffect (EffectType.kEffect_FarmGrow, effectPos);
		}

		/// <summary>
		/// Removes the _disabled suffix from the current sprite name and rebuilds the collider; the
		/// partner is called with false so that it does not call back into this portal.
		/// </summary>
		private void Activate (bool activateOtherPortal)
		{
			isActivated = true;
			spriteObject.SetSprite (objectsAtlas, spriteObject.CurrentSprite.name.Replace ("_disabled", string.Empty));
			spriteObject.ForceCreateCollider ();

			if (activateOtherPortal)
				otherPortal.Activate (false); //не включаем повторно(всю логику), иначе цикл замкнется
		}
		#endregion
	}
}
