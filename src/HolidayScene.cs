/*
 * A holiday stage that is restored once, switching to its lit sprite and turning on every light in
 * lights.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HolidayScene : BaseBuilding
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
		[SerializeField]
		private GameObject[] lights;
		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "holiday_scene_on");
			// The collider is rebuilt after the sprite swap.
			spriteObject.ForceCreateCollider();
			isRestore = true;
			foreach (var light in lights) 
			{
				light.SetActive(true);
			}
		}
		#endregion

	}
}
