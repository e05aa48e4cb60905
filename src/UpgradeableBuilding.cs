/*
 * Shows an upgrade icon on a building only when the game logic's available action for it is an
 * upgrade. While shown, the icon switches between enough and not-enough sprites each time the
 * player's resources change. The subscription is removed when the object is destroyed.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class UpgradeableBuilding : MonoBehaviour
    {
        [SerializeField]
        tk2dSprite upgradeableIcon;

        private BaseBuilding curBuilding;

        void Start()
        {
            curBuilding = GetComponent<BaseBuilding>();
            // Without a BaseBuilding, the icon is left as is and nothing is subscribed.
            if (curBuilding == null)
                return;

            if (wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(curBuilding, true) != ActionType.Act_Obj_Upgrade)
            {
                upgradeableIcon.gameObject.SetActive(false);
            }
            else
            {
                upgradeableIcon.gameObject.SetActive(true);
                Player.I.event_resourcesAmountChanged += UpdateIcon;
                // Sets the sprite once now, because the event only fires on later changes.
                UpdateIcon(Player.I.ResourcesHave);
            }
            
        }
        
        void UpdateIcon(ResourcesAmount amount)
        {
            // The amount argument is ignored, and the check is delegated to GameLogicManager.
            upgradeableIcon.SetSprite(
            wqLocalSingletonBehaviour<GameLogicManager>.I.CheckIfActionCanBeDone(ActionType.Act_Obj_Upgrade, curBuilding)
            ? "building_enough_resources_to_upgrade"
            : "building_not_enough_resources_to_upgrade");
        }

        void OnDestroy()
        {
            // Player may already be gone during teardown, so unsubscribing is guarded.
            if (Player.I != null)
                Player.I.event_resourcesAmountChanged -= UpdateIcon;
        }
    }
}
