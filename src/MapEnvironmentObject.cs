/*
 * Plays an environment object's animation, after a random delay, once the player's highest
 * unlocked level reaches levelNum. It subscribes to MetaMapManager's update event and also checks
 * once at start.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class MapEnvironmentObject : MonoBehaviour
    {
        public int levelNum;

        public GameObject envObject;

        public Animation anim;

        void Start()
        {
            wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;

            HandleOnMapButtonUpdate();

            envObject.SetActive(true);
        }

        void HandleOnMapButtonUpdate()
        {
            // анимируем деревья, только если уровень уже открыт
            if (Player.Instance.MaxAvailableLevel >= levelNum && anim != null)
            {
                StartCoroutine(EI_AnimDelay());
            }
        }

        IEnumerator EI_AnimDelay()
        {
            // Stopping first lets each map update restart the clip after a fresh random delay of 0
            // to 2 s, which staggers the objects.
            anim.Stop();
            yield return new WaitForSeconds(Random.Range(0.0f, 2.0f));
            anim.Play();
        }
    }
}
