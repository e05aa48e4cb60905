/*
 * Runs a farm building's production cycle. Init derives the farm type from the object type and
 * reads the destroyed state from additionalInfo_1. An intact farm then adds game time, scaled by
 * BoostsManager's WorkSpeedCoeff, in Update until its production time is reached, switches to the
 * finished sprite and stops counting. A grow effect starts once just before completion, and
 * Restore clears the destroyed state and restarts the cycle through InitFarm.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Farm : BaseBuilding
	{
		public FarmType farmType;
		public bool isDestroyed;
		public float timeSinceLastProduct;
		public float timeBetweenProduct;
		public bool productionCompleted;
		private float effTimeOff = 0.5f;
		private bool isEffectPlaying;

		#region Init
		public override void Init(ObjectType objType)
		{
			// The farm type is the offset from Obj_Farm01, so a type two entries after it gives
			// farm type 2.
			var farmTypeID = (int)objType - (int)ObjectType.Obj_Farm01;
			farmType = (FarmType)farmTypeID;

			isDestroyed = additionalInfo_1 == 1;
			productionCompleted = false;
			base.Init(objType);

			if (!isDestroyed)
			{
				InitFarm();
			}
			else
			{
				spriteObject.SetSprite(objectsAtlas, "farm_destroyed");
			}
		}

		public void InitFarm()
		{
			timeBetweenProduct = ObjectsDataManager.Instance.GetProductionTime(ObjectType);
			timeSinceLastProduct = 0;
			productionCompleted = false;
			spriteObject.SetSprite(objectsAtlas, "farm_norn");
		}
		#endregion

		#region Logic
		protected override void Update()
		{
			base.Update();

			if (isDestroyed || productionCompleted)
			{
				return;
			}

			timeSinceLastProduct += AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;

			if (timeSinceLastProduct >= timeBetweenProduct)
			{
				productionCompleted = true;
				spriteObject.SetSprite(objectsAtlas, BaseObject.GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2));
			}

			// This runs after the completion check, so the effect can only start while the farm is
			// still growing; with a production time of 10 it starts once the counter reaches 9.5.
			if (!productionCompleted && !isEffectPlaying && timeSinceLastProduct >= (timeBetweenProduct - effTimeOff) )
			{
				isEffectPlaying = true;
				effectPos = transform.position + new Vector3(0,0,-100);
				effectPos.z -= 20;
				effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos);
				effect.OnFinishEffect += HandleOnFinishEffect;
			}
		}

		private void HandleOnFinishEffect()
		{
			isEffectPlaying = false;
		}

		public virtual void Restore()
		{
			isDestroyed = false;
			InitFarm();
		}
		#endregion
	}
}
