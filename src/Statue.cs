/*
 * Statue building that starts with the broken sprite and, on Restore, swaps to the intact sprite,
 * rebuilds the collider for the new shape and shows the signal object.
 */
namespace TimeManagerEngine
{
    public class Statue : BaseBuilding
    {
        [UnityEngine.HideInInspector]
        public bool isRestore = false;
        public UnityEngine.GameObject signal;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            spriteObject.SetSprite(objectsAtlas, "statue_broken");
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "statue");
            spriteObject.ForceCreateCollider();
            signal.SetActive(true);
            isRestore = true;
        }
    }
}
