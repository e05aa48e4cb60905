/*
 * Shows a beehive with its destroyed sprite on init, then switches to the intact sprite when
 * Restore is called and sets isRestore.
 */
namespace TimeManagerEngine
{
	public class Beehives : BaseBuilding
	{
		[UnityEngine.HideInInspector]
		public bool isRestore = false;

		public override void Init (ObjectType objType)
		{
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "beehive_" + additionalInfo_2 + "_destroy");
		}

        public void Restore()
		{			
			spriteObject.SetSprite(objectsAtlas, "beehive_" + additionalInfo_2);
            isRestore = true;
        }
    }
}
