/*
 * Stonehenge piece whose broken and restored sprites are chosen by additionalInfo_2, with the
 * collider rebuilt after each swap.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Stoneheadge : BaseBuilding
    {
        public ParticleSystem sparkleParticles;
        [HideInInspector]
        public bool isRestore = false;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // The sprite name embeds additionalInfo_2, so a value of 2 gives
            // "stonehenge_part_2_broken".
            spriteObject.SetSprite(objectsAtlas, "stonehenge_part_" + additionalInfo_2 + "_broken");
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            sparkleParticles.Play();
            spriteObject.SetSprite(objectsAtlas, "stonehenge_part_" + additionalInfo_2 + "_norm");
            spriteObject.ForceCreateCollider();
            isRestore = true;
        }
    }
}
