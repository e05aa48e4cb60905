/*
 * Gives a map object an overlay that pulses on request. Start builds a child tk2dSprite from the
 * ObjectsHighlighter atlas, matching the object's current sprite by name, registers with the
 * highlighter and leaves the overlay fully transparent. Highlight runs a coroutine that fades the
 * overlay in and out. ShouldBeHighlighted asks GameLogicManager whether the object has an action
 * it could start now.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class HighlightingObject : MonoBehaviour
    {
        tk2dSprite highlightSprite;
        const float HIGHLIGHT_DURATION=0.6f;
        const int HIGHLIGHT_TIMES=3;
        const float HIGHLIGHT_INTERVAL_BETWEEN_TIMES=0.0f;
        bool highlightingNow;
        BaseObject currentBaseObj;
        ObjectsHighlighter objHighlihter;

        void Start()
        {
            tk2dSprite coloringSprite = GetComponent<tk2dSprite>();
            // An object with a hidden renderer loses this component. With no highlighter or no
            // matching sprite, the component stays but is never registered and has no overlay.
            if (!GetComponent<Renderer>().enabled)
            {
                Destroy(this);
                return;
            }
            objHighlihter = FindObjectOfType<ObjectsHighlighter>();
            if (objHighlihter == null)
            {
                return;
            }
            // The second argument is the result for a missing name, which the next line tests.
            int highlightingSpriteId = objHighlihter.HighlightingAtlas.GetSpriteIdByName(coloringSprite.CurrentSprite.name,-1);
            if (highlightingSpriteId == -1)
            {
                return;
            }
            currentBaseObj = GetComponent<BaseMapObject>();
            objHighlihter.RegisterHighlightingObject(this);

            Transform highlightSpriteRoot = (new GameObject("highlightElement")).transform;
            highlightSpriteRoot.parent = transform;
            highlightSpriteRoot.localPosition = Vector3.zero;
            highlightSpriteRoot.localRotation = Quaternion.identity;
            highlightSprite = highlightSpriteRoot.gameObject.AddComponent<tk2dSprite>();
            highlightSprite.Collection = objHighlihter.HighlightingAtlas;
            highlightSprite.spriteId = highlightingSpriteId;
            Color color = highlightSprite.color;

            color.a = 0.0f;
            highlightSprite.color = color;
            highlightingNow = false;
        }

        public void Highlight()
        {
            // The flag stops overlapping pulses. Unity cannot start a coroutine on an inactive
            // object, so inactive objects are skipped as well.
            if (highlightingNow)
            {
                return;
            }
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            StartCoroutine(HighlightCoroutine());
        }

        /// <summary>
        /// Each cycle fades in over 0.6 s and out over 0.6 s, then forces alpha to exactly zero.
        /// With three cycles one highlight lasts about 3.6 s, and the flag blocks new requests
        /// until it ends.
        /// </summary>
        IEnumerator HighlightCoroutine()
        {
            highlightingNow = true;
            Color highlightSpriteColor = highlightSprite.color;
            for (int i = 0; i < HIGHLIGHT_TIMES; i++)
            {
                float timePast = 0.0f;
                while (timePast < HIGHLIGHT_DURATION)
                {
                    // Alpha rises linearly with time, so at 0.3 s into the fade-in it is 0.5. The
                    // loop stops just short of 1 before the fade-out begins.
                    highlightSpriteColor.a = timePast / HIGHLIGHT_DURATION;
                    highlightSprite.color = highlightSpriteColor;
                    timePast += Time.deltaTime;
                    yield return null;
                }
                timePast = 0.0f;
                while (timePast < HIGHLIGHT_DURATION)
                {
                    highlightSpriteColor.a = 1.0f - timePast / HIGHLIGHT_DURATION;
                    highlightSprite.color = highlightSpriteColor;
                    timePast += Time.deltaTime;
                    yield return null;
                }
                highlightSpriteColor.a = 0.0f;
                highlightSprite.color = highlightSpriteColor;
                yield return new WaitForSeconds(HIGHLIGHT_INTERVAL_BETWEEN_TIMES);
            }
            highlightingNow = false;
        }

        public bool ShouldBeHighlighted()
        {
            
            // The checks run cheapest first: a disabled collider, then an available action, then a
            // path, then resources. The last check can open the No Well panel for garden trees.
            if (!currentBaseObj.GetComponent<Collider>().enabled)
            {
                return false;
            }
            ActionType availableAction = GameLogicManager.I.GetAvailableAction(currentBaseObj, true);
            if (availableAction == ActionType.Act_None)
            {
                return false;
            }
            if (!GameLogicManager.I.PathExists(availableAction, currentBaseObj))
            {
                return false;
            }
            return GameLogicManager.I.CheckIfActionCanBeDone(availableAction, currentBaseObj);
            
        }
    }
}
