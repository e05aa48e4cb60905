/*
 * A holiday table that Restore switches to one of two lit sprites, chosen at random.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HolidayTable : BaseBuilding
	{
		#region Init
		public override void Init(ObjectType objType)
		{	
			base.Init(objType);
			spriteObject.ForceCreateCollider();
		}
		#endregion
		#region Logic

		[HideInInspector]
		public bool isRestore;

		public void Restore()
		{
			// The integer Random.Range excludes its upper bound, so this yields 1 or 2.
			spriteObject.SetSprite(objectsAtlas, "holiday_table_" + UnityEngine.Random.Range(1,3) + "_on");
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
		#endregion

	}
}
