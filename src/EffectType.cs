/*
 * Effect kinds numbered from 0 in declaration order, so moving or inserting a member shifts every
 * later value against its prefab.
 */
namespace TimeManagerEngine
{
	// The effects, in the order of EffectManager's prefab list.
	public enum EffectType
	{
		kEffect_LevelFinish = 0,
		kEffect_BuildingEnd,
		kEffect_BuildingLevelUp,
		kEffect_BuildingLoop,
		kEffect_StoneDestruction,
		kEffect_WoodDestruction,
		kEffect_WorkSpark,
		kEffect_FallDownResource,
		kEffect_FlyUpResurces,
		/// <summary>
		/// Player creates this group for resource gains and losses, passing it
		/// kEffect_FlyUpResurces or kEffect_FallDownResource.
		/// </summary>
		kEffect_ResourceGroup,
		kEffect_FarmGrow,
		kEffect_ItemFly,
		kEffect_Seed,
		kEffect_CommonMagic,
		kEffect_BoostAvailable,
		kEffect_Butterflies,
		kEffect_Explosion,
	}
}
