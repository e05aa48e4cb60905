/*
 * A building that starts with the broken port sprite. On Restore it switches to the intact sprite,
 * shifts by offset and marks itself restored.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Wharf : BaseBuilding
    {
        [HideInInspector]
        public bool isRestore = false;
        public Vector3 offset;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            spriteObject.SetSprite(objectsAtlas, "port_broken");
            // The collider is rebuilt after each sprite change so it follows the new image.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "port");
            // The offset is added on every call, so restoring twice moves the wharf twice.
            transform.position = transform.position + offset;
            spriteObject.ForceCreateCollider();
            isRestore = true;
        }
    }
}
