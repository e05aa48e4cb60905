/*
 * Troll map object placed 300 units lower on z than its spawn position. PlayDeathAnim makes it
 * unclickable, spawns a butterfly effect after 0.1 seconds, and schedules DeInit.
 */
#pragma warning disable 109
using UnityEngine;

namespace TimeManagerEngine
{
    public class Troll : BaseMapObject
    {
        [SerializeField]
        private MeshRenderer render;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            transform.position = new Vector3(this.transform.position.x, this.transform.position.y,
                this.transform.position.z - 300f);
        }

        void PlayNextClip(tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip)
        {
        }

        public void PlayDeathAnim()
        {
            // The achievement is granted only when the troll dies on level 26.
            if (Player.I.CurrentLevel == 26)
            {
                AchievementManager.I.GetAchievement(this);
            }
            // Turning off the collider and UI item keeps the dying troll from taking more clicks
            // during the delay.
            GetComponent<Collider>().enabled = false;
            uiItem.enabled = false;
            // The 2.1 second delay leaves time for the butterfly effect, which starts 0.1 seconds
            // in, before removal.
            float deinitDelay = 2.1f;
            StartCoroutine(DeathEffect(0.1f));
            DeInit(true, deinitDelay);
        }

        public override bool DeInit(bool destroy, float destroyDelay)
        {
            return base.DeInit(destroy, destroyDelay);
        }

        System.Collections.IEnumerator DeathEffect(float delay)
        {
            yield return new WaitForSeconds(delay);
            EffectManager.I.CreateEffect(EffectType.kEffect_Butterflies, this.transform.position, null,
                true);
        }
    }
}
