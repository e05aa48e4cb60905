/*
 * A water source that firemen queue at. The first additional-info value sets a destroyed or
 * repaired state, which drives both the sprite and the animator, and the second value picks the
 * sprite variant. GetFreeQueuePoint offers the water point first, then the first free point from
 * index 2 onward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class WaterColumn : BaseMapObject
    {
        public bool isDestroyed;
        public GameObject bucket;
        public List<Fireman> queue = new List<Fireman>();
        [SerializeField]
        private Animator _animator;

        public WorkPoint waterPoint
        {
            get { return workPoints[0]; }
        }

        public override void Init(ObjectType objType)
        {
            _animator = GetComponent<Animator>();
            // Only an additionalInfo_1 of 1 means destroyed; any other value means intact.
            isDestroyed = additionalInfo_1 == 1;
            base.Init(objType);
            // For example, variant 2 in the destroyed state gives the sprite name
            // water_column_2_destroyed.
            spriteObject.SetSprite(objectsAtlas,
                "water_column_" + additionalInfo_2 + (isDestroyed ? "_destroyed" : string.Empty));

            if (!isDestroyed)
            {
                _animator.SetBool("repaired", true);
            }
            if (additionalInfo_2 == 2)
            {
                bucket.transform.localPosition = new Vector3(30.6f, -69f, -9f);
            }
        }
        public void Restore()
        {
            _animator.SetBool("repaired", true);
            isDestroyed = false;
            // Strips the suffix from the current name, so water_column_2_destroyed becomes
            // water_column_2.
            spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_destroyed", string.Empty));
        }
        public WorkPoint GetFreeQueuePoint()
        {
            if (waterPoint.IsFree)
            {
                return waterPoint;
            }
            // Index 1 is skipped. Returns null when no queue point is free.
            return workPoints.Skip(2).FirstOrDefault(a => a.IsFree);
        }


    }
}
