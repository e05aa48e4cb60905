/*
 * A map object that, when initialised, turns its model toward its spawn point. When MammothDeath
 * runs it shows its grid and plays catch and death animations, and it grants an achievement only
 * if this happens on level 28.
 */
#pragma warning disable 109
using System;

namespace TimeManagerEngine
{
    public class Sleepyhead : BaseMapObject
    {
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _grid;
        [UnityEngine.SerializeField]
        private bool _getAchievement;
        public UnityEngine.Animator animator;
        public UnityEngine.Transform modelPivot;
        public UnityEngine.Renderer renderer_pathBlocker;
        private new void Start()
        {
            // With IsFern set, the grid starts hidden, and MammothDeath shows it again.
            if (IsFern)
            {
                _grid.SetActive(false);
            }
        }

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // Placed at its path point plus the workers-layer offset, then tilted 30 degrees on x
            // by the next line.
            transform.position = objectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
            transform.localEulerAngles = new UnityEngine.Vector3(-30f, 0f, 0f);
            var pos = modelPivot.localPosition;
            var spw = spawnPoint;
            // Matching z to the spawn point makes the z difference zero, so the direction lies in
            // the x-y plane.
            pos.z = spawnPoint.z;
            spw -= pos;
            spw.Normalize();
            // Acos only gives 0 to 180 degrees, so the next line takes the sign from x. For
            // example, a direction of (1,0,0) gives acos(0) = 90, which stays positive.
            var angle = UnityEngine.Mathf.Acos(UnityEngine.Vector3.Dot(spw, UnityEngine.Vector3.up)) * UnityEngine.Mathf.Rad2Deg;
            if (spw.x < 0f) angle *= -1f;
            modelPivot.localEulerAngles = new UnityEngine.Vector3(0f, angle, 0f);
        }

        public void MammothDeath()
        {
            if(Player.I.CurrentLevel == 28)
            {
                UnityEngine.Debug.Log("EarnAchieve");
                AchievementManager.I.GetAchievement(this);
            }
            _grid.SetActive(true);
            animator.SetTrigger("Catch");
            animator.SetBool("Death", true);
        }

        public void PlayDeathAnim()
        {
            // Only switches off the collider and the uiItem; no animation is started here.
            GetComponent<UnityEngine.Collider>().enabled = false;
            uiItem.enabled = false;
        }

        public override bool DeInit(bool destroy, float destroyDelay)
        {
            // Whatever delay the caller passes is replaced with 0.1 before the base call.
            destroyDelay = 0.1f;
            return base.DeInit(destroy, destroyDelay);
        }
    }
}
