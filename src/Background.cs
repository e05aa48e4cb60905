/*
 * Picks the background sprite and switches on the matching particle pack in Start, chosen only by
 * the current level number.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Background : MonoBehaviour
	{
		public tk2dSpriteCollectionData backAtlas;
		public tk2dBaseSprite backSprite;

		public GameObject m_ParticlesPack01;
		public GameObject m_ParticlesPack02;
		public GameObject m_ParticlesPack03;
		public GameObject m_ParticlesPack04;

		void Start ()
		{
            // Levels 1–12 use world 1, 13–24 world 2, 25–37 world 3 and 38–52 world 4. Levels
            // 53–54, 55–57 and 58–60 reuse worlds 3, 2 and 1 in that order. Particle packs are
            // optional and are checked for null before activation, and the world 1 branches switch
            // none on. A level above 60 leaves the sprite as set in the scene.
            if (Player.I.CurrentLevel <= 12)
            {
                backSprite.SetSprite(backAtlas, "bg_world_1");
            }
            else if (Player.I.CurrentLevel <= 24)
            {
                backSprite.SetSprite(backAtlas, "bg_world_2");
                if (m_ParticlesPack02 != null)
                {
                    m_ParticlesPack02.SetActive(true);
                }
            }
            else if (Player.I.CurrentLevel <= 37)
            {
                backSprite.SetSprite(backAtlas, "bg_world_3");
                if (m_ParticlesPack03 != null)
                {
                    m_ParticlesPack03.SetActive(true);
                }
            }
            else if (Player.I.CurrentLevel <= 52)
            {
                backSprite.SetSprite(backAtlas, "bg_world_4");
                if (m_ParticlesPack04 != null)
                {
                    m_ParticlesPack04.SetActive(true);
                }
            }
            else if(Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
            {
                 backSprite.SetSprite(backAtlas, "bg_world_3");
                if (m_ParticlesPack03 != null)
                {
                    m_ParticlesPack03.SetActive(true);
                }
            }
            else if(Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
            {
                 backSprite.SetSprite(backAtlas, "bg_world_2");
                if (m_ParticlesPack02 != null)
                {
                    m_ParticlesPack02.SetActive(true);
                }
            }
            else if(Player.I.CurrentLevel == 58 || Player.I.CurrentLevel == 59 || Player.I.CurrentLevel == 60)
            {
                 backSprite.SetSprite(backAtlas, "bg_world_1");
            }
		}
	}
}
