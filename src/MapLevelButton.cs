/*
 * One map spot per level that sets its sprite, flag and stars from the player's progress for
 * levelNum. Start hooks the tk2dUIItem's click, press and release, plus the MetaMapManager update
 * event, all to one refresh method. A click selects the level only if it is unlocked, then asks
 * the manager to broadcast, so every spot refreshes together.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class MapLevelButton : MonoBehaviour
    {
        /// <summary>
        /// Level numbers start at 1 and star data is read at levelNum - 1, so level 5 uses
        /// levelStars[4].
        /// </summary>
        public int levelNum;

        public Collider btnCollider;
        public Renderer btnRenderer;

        public tk2dSpriteCollectionData mapButtonAtlas;
        public tk2dBaseSprite buttonSprite;

        public GameObject flag;
        public GameObject starsGroup;
        public GameObject road;

        public GameObject[] stars;

        tk2dUIItem uiItem;

        private int i;

        // Use this for initialization
        void Start()
        {
            uiItem = gameObject.GetComponent<tk2dUIItem>();

            uiItem.OnClick += HandleOnClick;
            uiItem.OnDown += HandleOnDown;
            uiItem.OnUp += HandleOnRelease;

            wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;

            // Refresh once now so the spot is correct before any manager event fires.
            HandleOnMapButtonUpdate();
        }
        void HandleOnRelease()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnDown()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnClick()
        {
            // A level above MaxAvailableLevel is not selected, but the buttons still refresh.
            if (Player.Instance.MaxAvailableLevel >= levelNum)
            {
                Player.Instance.CurrentLevel = levelNum;
            }

            wqLocalSingletonBehaviour<MetaMapManager>.Instance.UpdateButtons();
        }

        public void HandleOnMapButtonUpdate()
        {
            var player = Player.Instance;

            // There are three cases: beyond MaxAvailableLevel, unlocked but not current (sprite
            // chosen by stars), and current (flag, stars and select effect).
            if (player.MaxAvailableLevel < levelNum)
            {
                buttonSprite.SetSprite(mapButtonAtlas, "spot_1");
                flag.SetActive(false);
                starsGroup.SetActive(false);
            }
            else if (player.CurrentLevel != levelNum)
            {
                // Three or more stars give spot_5, two give spot_4 and one gives spot_3. Anything
                // else, negatives included, gives spot_2.
                if(player.levelStars[levelNum - 1] >= 3)
                {
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
                }
                else if (player.levelStars[levelNum - 1] == 2)
                {
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
                }
                else if (player.levelStars[levelNum - 1] == 1)
                {
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
                }
                else
                {
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                }

                flag.SetActive(false);
                starsGroup.SetActive(false);
            }
            else
            {
                // if we have a selected map button - put mark effect to map point from central mark object
                wqLocalSingletonBehaviour<MetaMapManager>.Instance.selectEffect.transform.position = this.transform.position;

                buttonSprite.SetSprite(mapButtonAtlas, "spot_2");

                // Turns on the first levelStars entries of stars. With 2 stars and three objects,
                // stars[0] and stars[1] show and stars[2] hides.
                for (i = 0; i < stars.Length; i++)
                {
                    if (i < player.levelStars[levelNum-1])
                    {
                        stars[i].SetActive(true);
                    }
                    else
                    {
                        stars[i].SetActive(false);
                    }
                }

                flag.SetActive(true);

                // A negative star count hides the whole group. Zero still shows the group, with
                // every star off.
                if(player.levelStars[levelNum-1] < 0)
                {
                    starsGroup.SetActive(false);
                }
                else
                {
                    starsGroup.SetActive(true);
                }
            }
        }
    }
}
