/*
 * Creates effect objects from prefabs chosen by EffectType, keeps every instance it creates, and
 * destroys each one once it stops playing. Start fills prefabsList, and CreateEffect looks a
 * prefab up by the enum's integer value, so Start must run before any CreateEffect call. After
 * that, each overload instantiates the prefab, registers its EffectBase, and plays it unless asked
 * not to. Update removes finished effects every frame, and CanFinishLevel asks every live effect
 * whether the level may end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
	{
		public GameObject effectFinishLevel; 			//kEffect_FinishLevel
		public GameObject effectBuildingEnd; 			//kEffect_BuildingEnd
		public GameObject effectBuildingLevelUp; 		//kEffect_BuildingLevelUp
		public GameObject effectBuildingLoop; 			//kEffect_BuildingLoop
		public GameObject effectStoneDestruction; 		//kEffect_StoneDestruction
		public GameObject effectWoodDestruction ; 		//kEffect_WoodDestruction
		public GameObject effectWorkSpark; 				//kEffect_WorkSpark

		public GameObject effectFallDownResource;		//kEffect_FallDownResource
		public GameObject effectFlyUpResurces;			//kEffect_FlyUpResurces
		
		public GameObject effectResourceGroup;			//kEffect_ResourceGroup
		public GameObject effectFarmGrow;				//kEffect_FarmGrow
		public GameObject effectItemFly;				//kEffect_ItemFly
		public GameObject effectSeed; 					//kEffect_Seed
		public GameObject effectCommonMagic;			//kEffect_CommonMagic
		public GameObject effectBoostAvailable;			//kEffect_BoostAvailable
		public GameObject effectButterflies;			//kEffect_Butterflies
		public GameObject effectExplosion;

		
		/// <summary>
		/// The index in this list is the EffectType value. The order of the Add calls in Start
		/// therefore has to match the enum's order, or CreateEffect will spawn the wrong prefab.
		/// </summary>
		private List<GameObject>	prefabsList = new List<GameObject>();
		private List<EffectBase> 	effectsList = new List<EffectBase>();
		
		/// <summary>
		/// These are scratch fields reused by each call. Their values are only meaningful inside
		/// the call that set them.
		/// </summary>
		private GameObject			effectObj;
		private EffectBase			effect;
		
		/// <summary>
		/// This loop counter is shared by Update and CanFinishLevel. Each of them resets it before
		/// use.
		/// </summary>
		private int					i;
		
		private void Start()
		{
			prefabsList.Add( effectFinishLevel );
			prefabsList.Add( effectBuildingEnd );
			prefabsList.Add( effectBuildingLevelUp );
			prefabsList.Add( effectBuildingLoop );
			prefabsList.Add( effectStoneDestruction );
			prefabsList.Add( effectWoodDestruction );
			prefabsList.Add( effectWorkSpark );
			prefabsList.Add( effectFallDownResource );
			prefabsList.Add( effectFlyUpResurces );
			prefabsList.Add( effectResourceGroup );
			prefabsList.Add( effectFarmGrow );
			prefabsList.Add( effectItemFly );
			prefabsList.Add( effectSeed );
			prefabsList.Add( effectCommonMagic );
			prefabsList.Add( effectBoostAvailable );			
			prefabsList.Add( effectButterflies );	
			prefabsList.Add( effectExplosion );		
		}
		
		
		private void Update()
		{
			i = 0;
			// The index only moves forward when nothing was removed. After RemoveAt, the next item
			// has shifted into slot i.
			while( i < effectsList.Count ) {
				// An effect created with isAutoPlay false is also checked here. It is destroyed at
				// the next Update if IsPlaying is false at that point.
				if( !effectsList[i].IsPlaying ) {
					Destroy( effectsList[i].gameObject );
					effectsList.RemoveAt( i );
				} else {
					++i;
				}
			}
		}
		
		public EffectBase CreateEffect( EffectType type, bool isAutoPlay = true )
		{
			effectObj = Instantiate( prefabsList[ (int)type ] ) as GameObject;
			effect = effectObj.GetComponent<EffectBase>();
			effectsList.Add( effect );
			if( isAutoPlay ) {
				effect.Play();
			}
			
			return effect;
		}
		
		public EffectBase CreateEffect( EffectType type, Transform parent, bool isAutoPlay = true )
		{
			effectObj = Instantiate( prefabsList[ (int)type ] ) as GameObject;
			effect = effectObj.GetComponent<EffectBase>();
			if( parent != null ) {
				// The parent is assigned after instantiation, so the effect keeps its prefab
				// position as a world position rather than one relative to the parent.
				effect.transform.parent = parent;
			}
			effectsList.Add( effect );
			if( isAutoPlay ) {
				effect.Play();
			}
			
			return effect;
		}
		
		public EffectBase CreateEffect( EffectType type, Vector3 worldPos, Transform parent = null, bool isAutoPlay = true )
		{
			// The effect is spawned at worldPos with no rotation. An optional parent is attached
			// afterwards, and the world position is kept.
			effectObj = Instantiate( prefabsList[ (int)type ], worldPos, Quaternion.identity ) as GameObject;
			effect = effectObj.GetComponent<EffectBase>();
			if( parent != null ) {
				effect.transform.parent = parent;
			}
			effectsList.Add( effect );
			if( isAutoPlay ) {
				effect.Play();
			}
			
			return effect;
		}
		
		public bool CanFinishLevel()
		{
			// The check stops at the first effect that blocks finishing. With no live effects it
			// returns true.
			for( i = 0; i < effectsList.Count; ++i ) {
				if( !effectsList[i].IsCanFinishLevel ) {
					return false;
				}
			}
			return true;
		}
	}
}
