/*
 * Lists every music track and sound as one enum; music_01 is pinned to 0 and each later member
 * counts up by one in declared order.
 */
namespace TimeManagerEngine
{
	// The music and sounds that AudioManager plays.
	public enum AudioClipId
	{
		music_01 = 0,
		music_02,
		music_03,
		music_comics,
		music_main_menu,

		/// <summary>
		/// The sounds follow the five music entries, so sound_achievement_earn is 5; inserting a
		/// member shifts every value after it.
		/// </summary>
		sound_achievement_earn,
		sound_bonus_ready,
		sound_btn_click,
		sound_chest_click,
		sound_chest_die,
		sound_chest_laugh,
		sound_clocking,
		sound_druid_cast,
		sound_druid_start_walk,
		sound_explosion,
		sound_farming_resources,
		sound_fireman_horn,
		sound_fireman_start_walk,
		sound_fireman_water,
		sound_firework,
		sound_mission_completed,
		sound_no_enough_resources,
		sound_portal,
		sound_produce_crystal,
		sound_produce_food,
		sound_produce_stone,
		sound_produce_wood,
		sound_resources_picked,
		sound_task_completed,
		sound_well,
		sound_worker_build,
		sound_worker_cut,
		sound_worker_mine,
		sound_worker_start_walk,
	}
}
