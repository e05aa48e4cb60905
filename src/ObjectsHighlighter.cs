namespace TimeManagerEngine
{
    using UnityEngine;
    using System.Collections.Generic;

    public class ObjectsHighlighter : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the inspector and exposed read-only through HighlightingAtlas.
        /// </summary>
        [SerializeField] tk2dSpriteCollectionData highlightingAtlas;

        /// <summary>
        /// Add does not check for duplicates, and null entries are removed only when a highlight
        /// pass runs.
        /// </summary>
        private List<HighlightingObject> highlightingObjects = new List<HighlightingObject>();

        public tk2dSpriteCollectionData HighlightingAtlas
        {
            get
            {
                return highlightingAtlas;
            }
        }

        public void RegisterHighlightingObject(HighlightingObject ho)
        {
            highlightingObjects.Add(ho);
        }
        
        private void HighlightObjects()
        {
            GetObjectsShouldBeHighlight()
                .Do(x =>
                {
                    x.Highlight();
                });
        }

        const float HIGHLIGHT_ALL_OBJECTS_INTERVAL = 15f;
        private float timePast;

        private void Update()
        {
            // Frame time accumulates until it passes 15 seconds, then resets to 0 and drops the
            // overshoot, so reaching 15.02 starts the next count from 0.
            timePast += Time.deltaTime;
            if (timePast > HIGHLIGHT_ALL_OBJECTS_INTERVAL)
            {
                timePast = 0;
                HighlightObjects();
            }
        }

        private List<HighlightingObject> GetObjectsShouldBeHighlight()
        {
            // Pruning first keeps the filter from calling ShouldBeHighlighted on a null entry.
            CleanHighlightingObjects();

            return highlightingObjects
                .Where(x => x.ShouldBeHighlighted())
                .ToList();
        }
     
        void CleanHighlightingObjects()
        {
            for (int i = 0; i < highlightingObjects.Count; i++)
            {
                if (highlightingObjects[i] == null)
                {
                    // Stepping i back rechecks the slot the next element shifts into; without it,
                    // the second of two adjacent nulls would stay.
                    highlightingObjects.RemoveAt(i);
                    i--;
                }
            }
        }

        
    }
}
