/*
 * One trophy slot on the achievements screen. Its sprite comes from its type and the player's
 * counter for that type, and is refreshed whenever the object is enabled or Init assigns a new
 * type. Pressing the slot shows the shared AchievementDescription with this slot's
 * offsetDirection, and releasing it hides the description.
 */
using UnityEngine;


namespace TimeManagerEngine 
{
	public class AchievementElement : MonoBehaviour 
    {
		public AchievementDescription	achievementDescription;
		public AchievementType			type;
        public tk2dSpriteCollectionData trophieAtlas;
        public tk2dBaseSprite trophieSprite;
        /// <summary>
        /// Sign of the vertical offset handed to AchievementDescription.Show; 1 opens the
        /// description above the slot and a negative value opens it below.
        /// </summary>
        public float offsetDirection = 1f;
        
		/// <summary>
		/// Either empty or "_dis"; it is reset on every refresh so that an earned trophy loses the
		/// disabled look.
		/// </summary>
		string	suffix = string.Empty;

		void OnEnable()
		{
			UpdateGraphics();
		}

		/// <summary>
		/// Needed when the type is set from code, because OnEnable refreshed the sprite only for
		/// the type held at that time.
		/// </summary>
		public void	Init( AchievementType val )
			{ type = val; UpdateGraphics(); }


		public void	OnButtonAchievement_Down()
		{
			achievementDescription.Show(this, offsetDirection);
		}


		public void	OnButtonAchievement_Up()
		{
			achievementDescription.Hide();
		}

		void	UpdateGraphics()
		{
			suffix = string.Empty;
			// A counter below 1 counts as not earned, so the greyed variant is used: Builder with
			// a count of 0 becomes "builder_dis".
			if( Player.Instance.achievements[ (int)type ] < 1 )
				suffix = "_dis";

            // A type with no case here leaves the previously set sprite in place.
            switch (type)
            {
                case AchievementType.Sinker: trophieSprite.SetSprite(trophieAtlas, "sinker" + suffix); break;
                case AchievementType.Gardener: trophieSprite.SetSprite(trophieAtlas, "gardener" + suffix); break;
                case AchievementType.Builder: trophieSprite.SetSprite(trophieAtlas, "builder" + suffix); break;
                case AchievementType.NatureUnity: trophieSprite.SetSprite(trophieAtlas, "nature_unity" + suffix); break;

                case AchievementType.FirstSeed: trophieSprite.SetSprite(trophieAtlas, "first_seed" + suffix); break;
                case AchievementType.SecondSeed: trophieSprite.SetSprite(trophieAtlas, "second_seed" + suffix); break;
                case AchievementType.MusicLover: trophieSprite.SetSprite(trophieAtlas, "music_lover" + suffix); break;
                case AchievementType.Pupil: trophieSprite.SetSprite(trophieAtlas, "pupil" + suffix); break;

                case AchievementType.TimeMasters: trophieSprite.SetSprite(trophieAtlas, "time_masters" + suffix); break;
                case AchievementType.Architect: trophieSprite.SetSprite(trophieAtlas, "architect" + suffix); break;
                case AchievementType.Lifeguard: trophieSprite.SetSprite(trophieAtlas, "lifeguard" + suffix); break;
                case AchievementType.Wizard: trophieSprite.SetSprite(trophieAtlas, "wizard" + suffix); break;

                case AchievementType.Boatman: trophieSprite.SetSprite(trophieAtlas, "boatman" + suffix); break;
                case AchievementType.FathersDaughter: trophieSprite.SetSprite(trophieAtlas, "fathers_daughter" + suffix); break;

                case AchievementType.Expert01: trophieSprite.SetSprite(trophieAtlas, "expert01" + suffix); break;
                case AchievementType.Expert02: trophieSprite.SetSprite(trophieAtlas, "expert02" + suffix); break;
                case AchievementType.Expert03: trophieSprite.SetSprite(trophieAtlas, "expert03" + suffix); break;
                case AchievementType.AllTrophies: trophieSprite.SetSprite(trophieAtlas, "all_trophies" + suffix); break;

                case AchievementType.Hunter: trophieSprite.SetSprite(trophieAtlas, "hunter" + suffix); break;
                case AchievementType.Fearless: trophieSprite.SetSprite(trophieAtlas, "fearless" + suffix); break;
            }
		}
	}
}
