using UnityEngine;

namespace TimeManagerEngine
{
	// The altar: broken until a worker restores it
	public class Altar : BaseBuilding
	{
		[HideInInspector]
		public bool isRestored;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			isRestored = false;
			spriteObject.SetSprite(objectsAtlas, "altar_broken");
		}

		public void Restore()
		{
			isRestored = true;
			spriteObject.SetSprite(objectsAtlas, "altar");
		}
	}
}
