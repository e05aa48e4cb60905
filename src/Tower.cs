/*
 * Tower building with a fixed sprite. Restore only shows the signal object and sets isRestore,
 * leaving the sprite and collider as they are.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Tower : BaseBuilding
    {
        [HideInInspector]
        public bool isRestore = false;
        [SerializeField]
        private GameObject signal;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            spriteObject.SetSprite(objectsAtlas, "tower");
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            signal.SetActive(true);
            isRestore = true;
        }
    }
}
