/*
 * Shows a resource or worker icon from one sprite atlas. The enum overload hides the renderer for
 * values outside Res_Food up to, but not including, Res_MaxIndex. Otherwise it re-enables the
 * renderer and picks the matching sprite. The string overload shows any sprite name from the atlas
 * directly.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    [RequireComponent(typeof(tk2dSprite))]
    public class GameIconView : MonoBehaviour
    {
        public tk2dSprite iconSprite;
        public tk2dSpriteCollectionData iconsAtlas;
               
        public void SetIcon(ResourceType type)
        {
            // Out-of-range values hide the icon instead of leaving the previous sprite visible.
            if (type < ResourceType.Res_Food || type >= ResourceType.Res_MaxIndex)
            {
                iconSprite.GetComponent<Renderer>().enabled = false;
                return;
            }

            if (!iconSprite.GetComponent<Renderer>().enabled)
                iconSprite.GetComponent<Renderer>().enabled = true;
            
            // An in-range type without a case keeps its renderer enabled and shows whatever sprite
            // was set before.
            switch (type)
            {
                case ResourceType.Res_Food: iconSprite.SetSprite(iconsAtlas, "resurses_food_1"); break;
                case ResourceType.Res_Wood: iconSprite.SetSprite(iconsAtlas, "resurses_wood_1"); break;
                case ResourceType.Res_Stone: iconSprite.SetSprite(iconsAtlas, "resurses_stone_1"); break;
                case ResourceType.Res_Gem: iconSprite.SetSprite(iconsAtlas, "resurses_cristall_1"); break;

                case ResourceType.Res_Worker: iconSprite.SetSprite(iconsAtlas, "ico_head_builder"); break;
                case ResourceType.Res_Fireman: iconSprite.SetSprite(iconsAtlas, "ico_head_firefighter"); break;
                case ResourceType.Res_Wizard: iconSprite.SetSprite(iconsAtlas, "ico_head_mage"); break;
                case ResourceType.Res_Humorist: iconSprite.SetSprite(iconsAtlas, "ico_head_humorist"); break;
            }
        }

        public void SetIcon(string name)
        {
            iconSprite.GetComponent<Renderer>().enabled = true;
            iconSprite.SetSprite(iconsAtlas, name);
        }
    }
}
