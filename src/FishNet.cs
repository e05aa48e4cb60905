/*
 * A fish net that starts broken and is repaired by Restore, which swaps the sprite and sets
 * isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class FishNet : BaseBuilding
	{
		#region Init
		public override void Init(ObjectType objType)
		{	
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "fish_net_broken");
			spriteObject.ForceCreateCollider();
		}
		#endregion
		#region Logic

		[HideInInspector]
		public bool isRestore;

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "fish_net");
			// The collider is rebuilt after each sprite swap so it matches the new sprite's shape.
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
		#endregion

	}
}
