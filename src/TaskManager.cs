/*
 * Tracks a level's goals in up to six task slots, each holding a task type, a target amount and a
 * progress count across three parallel arrays. LoadData fills the slots and maps each one to
 * either a resource type or an object type. It then subscribes to the Player resource event and to
 * the GameLogicManager object created and destroyed events. Those handlers update progress, raise
 * event_taskChanged and hand CheckIfTasksCompleted to Schedule.Action, which raises
 * event_tasksCompleted once every slot has reached its target. ClearAll resets the slots and
 * unsubscribes, and must run before another level is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
	{
		/// <summary>
		/// Copied from LDEndCondition in LoadData and zeroed in ClearAll. HideInInspector keeps
		/// these public fields out of the Unity Inspector.
		/// </summary>
		[HideInInspector]
		public int endConditionAmountTotal;
		[HideInInspector]
		public int endCodtitionAmount03;
		[HideInInspector]
		public int endCodtitionAmount02;
		[HideInInspector]
		public int endCodtitionAmount01;
		
		/// <summary>
		/// LoadData ignores any tasks past this count, e.g. a level with eight tasks keeps the
		/// first six.
		/// </summary>
		private static readonly int			maxNumTasks = 6; // Max number of tasks for one level
		
		/// <summary>
		/// Loop counter shared by LoadData and HandleResourcesAmountChanged. The foreach loops in
		/// the object handlers declare their own i.
		/// </summary>
		private int							i;
		
		/// <summary>
		/// Raw TaskType value per slot. A value of 0 marks an empty slot, which AddToDictionaries
		/// skips without an error.
		/// </summary>
		[HideInInspector]
		public int[]						taskType = new int[ maxNumTasks ];
		
		/// <summary>
		/// Target per slot. Empty slots keep 0, and progress 0 already meets a target of 0, so they
		/// never hold back completion.
		/// </summary>
		[HideInInspector]
		public int[]						taskAmount = new int[ maxNumTasks ];
		
		/// <summary>
		/// Progress per slot. For gather-resource tasks it holds the current resource total; for
		/// the rest it is a running count of matching object events.
		/// </summary>
		[HideInInspector]
		public int[]						taskHaveAmount = new int[ maxNumTasks ];
		
		/// <summary>
		/// Maps slot index to resource type, for the four gather-resource tasks only.
		/// </summary>
		private Dictionary<int, ResourceType>		resoursesIndexes = new Dictionary<int, ResourceType>();
		/// <summary>
		/// Maps slot index to object type for every other known task. Several slots may map to the
		/// same type.
		/// </summary>
		private Dictionary<int, ObjectType>			objectsIndexes = new Dictionary<int, ObjectType>();
		
		
		//
		// Events
		//
		public event Action		event_tasksCompleted; 
		public event Action		event_taskChanged;
		
		
		//
		// Public methods
		//
		public override void DoDestroy()
		{
			// Detaches the resource handler from Player before the base teardown.
			Player.I.event_resourcesAmountChanged -= HandleResourcesAmountChanged;
			base.DoDestroy();
		}
		
		public void ClearAll()
		{
			endConditionAmountTotal = 0;
			endCodtitionAmount03 = 0;
			endCodtitionAmount02 = 0;
			endCodtitionAmount01 = 0;
			// Zeroes all six slots, so a later LoadData with fewer tasks leaves no old targets in
			// the unused ones.
			for( int i = 0; i < maxNumTasks; ++i ) {
				taskType[i] = 0;
				taskAmount[i] = 0;
				taskHaveAmount[i] = 0;
			}
			// Emptying the maps is required before LoadData, because Dictionary.Add throws when a
			// slot index is already a key.
			objectsIndexes.Clear();
			resoursesIndexes.Clear();
			// Unsubscribing here keeps a second LoadData from attaching each handler twice.
			Player.I.event_resourcesAmountChanged -= HandleResourcesAmountChanged;
			GameLogicManager.I.event_afterObjectCreated -= HandleAfterObjectCreated;
			GameLogicManager.I.event_beforeObjectDestroyed -= HandleBeforeObjectDestroyed;
		}
		
		public void LoadData( LDStartCondition start_condition, LDEndCondition end_condition, List<LDTask> level_tasks )
		{
			endConditionAmountTotal = end_condition.end_condition_total;
			endCodtitionAmount03 = end_condition.end_condition_amount03;
			endCodtitionAmount02 = end_condition.end_condition_amount02;
			// Never below the total, e.g. amount01 of 100 with a total of 150 stores 150.
			endCodtitionAmount01 = Mathf.Max( end_condition.end_condition_amount01, endConditionAmountTotal );
			for( i = 0; i < level_tasks.Count; ++i ) {
				if( i >= maxNumTasks ) {
					break;
				}
				taskType[i] = level_tasks[i].task_type;
				taskAmount[i] = level_tasks[i].task_amount;
				// Progress starts at 0. A resource task is filled in only on the next
				// resource-change event.
				taskHaveAmount[i] = 0;
				AddToDictionaries( i );
			}
			// Handlers attach only after every slot and map has been filled.
			Player.I.event_resourcesAmountChanged += HandleResourcesAmountChanged;
			GameLogicManager.I.event_afterObjectCreated += HandleAfterObjectCreated;
			GameLogicManager.I.event_beforeObjectDestroyed += HandleBeforeObjectDestroyed;
			// Listeners get one change notice for the freshly loaded tasks.
			if( event_taskChanged != null ) {
				event_taskChanged();
			}
		}
		
		
		//
		// Private methods
		//
		private void AddToDictionaries( int index )
		{
			// Sorts the slot into one map by its task type. The four gather_food, gem, stone and
			// wood tasks go to resoursesIndexes; every other known type goes to objectsIndexes.
			switch( (TaskType)taskType[index] ) {
			case TaskType.build_fireman_house01:
				objectsIndexes.Add( index, ObjectType.Obj_FiremanHouse01 );
				break;
			case TaskType.build_fireman_house02:
				objectsIndexes.Add( index, ObjectType.Obj_FiremanHouse02 );
				break;
			case TaskType.build_fireman_house03:
				objectsIndexes.Add( index, ObjectType.Obj_FiremanHouse03 );
				break;
			case TaskType.build_mill01:
				objectsIndexes.Add( index, ObjectType.Obj_Mill01 );
				break;
			case TaskType.build_mill02:
				objectsIndexes.Add( index, ObjectType.Obj_Mill02 );
				break;
			case TaskType.build_mill03:
				objectsIndexes.Add( index, ObjectType.Obj_Mill03 );
				break;
			case TaskType.build_mine01:
				objectsIndexes.Add( index, ObjectType.Obj_Mine01 );
				break;
			case TaskType.build_mine02:
				objectsIndexes.Add( index, ObjectType.Obj_Mine02 );
				break;
			case TaskType.build_mine03:
				objectsIndexes.Add( index, ObjectType.Obj_Mine03 );
				break;
			case TaskType.build_quarry01:
				objectsIndexes.Add( index, ObjectType.Obj_Quarry01 );
				break;
			case TaskType.build_quarry02:
				objectsIndexes.Add( index, ObjectType.Obj_Quarry02 );
				break;
			case TaskType.build_quarry03:
				objectsIndexes.Add( index, ObjectType.Obj_Quarry03 );
				break;
			case TaskType.build_sawmill01:
				objectsIndexes.Add( index, ObjectType.Obj_Sawmill01 );
				break;
			case TaskType.build_sawmill02:
				objectsIndexes.Add( index, ObjectType.Obj_Sawmill02 );
				break;
			case TaskType.build_sawmill03:
				objectsIndexes.Add( index, ObjectType.Obj_Sawmill03 );
				break;
			case TaskType.build_wizard_house01:
				objectsIndexes.Add( index, ObjectType.Obj_WizardHouse01 );
				break;
			case TaskType.build_wizard_house02:
				objectsIndexes.Add( index, ObjectType.Obj_WizardHouse02 );
				break;
			case TaskType.build_wizard_house03:
				objectsIndexes.Add( index, ObjectType.Obj_WizardHouse03 );
				break;
			case TaskType.build_worker_house01:
				objectsIndexes.Add( index, ObjectType.Obj_House01 );
				break;
			case TaskType.build_worker_house02:
				objectsIndexes.Add( index, ObjectType.Obj_House02 );
				break;
			case TaskType.build_worker_house03:
				objectsIndexes.Add( index, ObjectType.Obj_House03 );
				break;
			case TaskType.build_humorist_house01:
				objectsIndexes.Add( index, ObjectType.Obj_HumoristHouse01 );
				break;
			case TaskType.build_humorist_house02:
				objectsIndexes.Add( index, ObjectType.Obj_HumoristHouse02 );
				break;
			case TaskType.build_humorist_house03:
				objectsIndexes.Add( index, ObjectType.Obj_HumoristHouse03 );
				break;
			case TaskType.gather_food:
				resoursesIndexes.Add( index, ResourceType.Res_Food );
				break;
			case TaskType.gather_gem:
				resoursesIndexes.Add( index, ResourceType.Res_Gem );
				break;
			case TaskType.gather_stone:
				resoursesIndexes.Add( index, ResourceType.Res_Stone );
				break;
			case TaskType.gather_wood:
				resoursesIndexes.Add( index, ResourceType.Res_Wood );
				break;
			case TaskType.build_bridge:
				objectsIndexes.Add( index, ObjectType.Obst_Bridge01 );
				break;
			case TaskType.remove_pit:
				objectsIndexes.Add( index, ObjectType.Obst_Pit01 );
				break;
			case TaskType.remove_wood:
				objectsIndexes.Add( index, ObjectType.Obst_Wood01 );
				break;
			case TaskType.remove_stone:
				objectsIndexes.Add( index, ObjectType.Obst_Stone01 );
				break;
			case TaskType.remove_swamp:
				objectsIndexes.Add( index, ObjectType.Obst_Swamp01 );
				break;
			case TaskType.restore_tree:
				objectsIndexes.Add( index, ObjectType.Obj_DeadTree );
				break;
			case TaskType.restore_farm:
				objectsIndexes.Add( index, ObjectType.Obj_Farm01 );
				break;
			case TaskType.burn_signal_fire:
				objectsIndexes.Add( index, ObjectType.Obj_Tower );
				break;
			case TaskType.build_megalith:
				objectsIndexes.Add( index, ObjectType.Obj_Stoneheadge );
				break;
			case TaskType.take_seed:
				objectsIndexes.Add( index, ObjectType.Obj_MagicTree );
				break;
			case TaskType.plant_tree:
				objectsIndexes.Add( index, ObjectType.Obj_GardenTree );
				break;
			case TaskType.restore_wharf:
				objectsIndexes.Add( index, ObjectType.Obj_Wharf );
				break;
			case TaskType.plant_waterlily:
				objectsIndexes.Add( index, ObjectType.Obst_Waterlily );
				break;
			case TaskType.drive_away_kraken:
				objectsIndexes.Add( index, ObjectType.Obst_Kraken );
				break;
			case TaskType.enable_portal:
				objectsIndexes.Add( index, ObjectType.Obj_Portal );
				break;
			case TaskType.restore_altar:
				objectsIndexes.Add( index, ObjectType.Obj_Altar );
				break;
			case TaskType.restore_beehive:
				objectsIndexes.Add( index, ObjectType.Obj_Behives );
				break;
			case TaskType.restore_well:
				objectsIndexes.Add( index, ObjectType.Obj_WaterColumn );
				break;
			case TaskType.restore_net:
				objectsIndexes.Add( index, ObjectType.Obj_FishNet );
				break;
			case TaskType.build_statue:
				objectsIndexes.Add( index, ObjectType.Obj_Statue );
				break;
			case TaskType.build_cableway:
				objectsIndexes.Add( index, ObjectType.Obj_Cableway );
				break;
			case TaskType.remove_troll:
				objectsIndexes.Add( index, ObjectType.Obst_Troll );
				break;
			// turn_on_scene and restore_castle both count Obj_Castle events.
			case TaskType.turn_on_scene:
				objectsIndexes.Add( index, ObjectType.Obj_Castle );
				break;
			case TaskType.restore_castle:
				objectsIndexes.Add( index, ObjectType.Obj_Castle );
				break;
			// gather_key and gather_crown are counted through object events for Res_Key and
			// Res_Crown, not through player resource totals.
			case TaskType.gather_key:
				objectsIndexes.Add( index, ObjectType.Res_Key );
				break;				
			case TaskType.gather_crown:
				objectsIndexes.Add( index, ObjectType.Res_Crown );
				break;				
			case TaskType.gather_aircraft:
				objectsIndexes.Add( index, ObjectType.Obst_Aircraft );
				break;				
			case TaskType.gather_beacon:
				objectsIndexes.Add( index, ObjectType.Obst_Beacon );
				break;				
			case TaskType.gather_bigwood:
				objectsIndexes.Add( index, ObjectType.Obst_Bigwood );
				break;				
			case TaskType.gather_glider:
				objectsIndexes.Add( index, ObjectType.Obst_Glider );
				break;				
			case TaskType.gather_gong:
				objectsIndexes.Add( index, ObjectType.Obst_Gong );
				break;				
			case TaskType.gather_greatwall:
				objectsIndexes.Add( index, ObjectType.Obst_Greatwall );
				break;				
			case TaskType.gather_helicopter:
				objectsIndexes.Add( index, ObjectType.Obst_Helicopter );
				break;				
			case TaskType.gather_hermitage:
				objectsIndexes.Add( index, ObjectType.Obst_Hermitage );
				break;				
			case TaskType.gather_hospital:
				objectsIndexes.Add( index, ObjectType.Obst_Hospital );
				break;				
			case TaskType.gather_hourglass:
				objectsIndexes.Add( index, ObjectType.Obst_Hourglass );
				break;				
			case TaskType.gather_iceboulder:
				objectsIndexes.Add( index, ObjectType.Obst_Iceboulder );
				break;				
			case TaskType.gather_martialarts:
				objectsIndexes.Add( index, ObjectType.Obst_Martialarts );
				break;				
			case TaskType.gather_offroad:
				objectsIndexes.Add( index, ObjectType.Obst_Offroad );
				break;				
			case TaskType.gather_pandastatue:
				objectsIndexes.Add( index, ObjectType.Obst_Pandastatue );
				break;				
			case TaskType.gather_redchest:
				objectsIndexes.Add( index, ObjectType.Obst_Redchest );
				break;				
			case TaskType.gather_shelter:
				objectsIndexes.Add( index, ObjectType.Obst_Shelter );
				break;				
			case TaskType.gather_support:
				objectsIndexes.Add( index, ObjectType.Obst_Support );
				break;				
			case TaskType.gather_fiord:
				objectsIndexes.Add( index, ObjectType.Obst_Fiord );
				break;
			case TaskType.gather_treehouse:
				objectsIndexes.Add( index, ObjectType.Obst_Treehouse );
				break;				                       
			// Some task names differ from their object types, e.g. drive_away_mammoth counts
			// Obst_Fern01.
			case TaskType.drive_away_dinosaur:
				objectsIndexes.Add( index, ObjectType.Obst_Slepyhead );
				break;				
			case TaskType.drive_away_mammoth:
				objectsIndexes.Add( index, ObjectType.Obst_Fern01 );
				break;
			case TaskType.gather_concerthall:
				objectsIndexes.Add( index, ObjectType.Obj_ConcertHall );
				break;				
			default:
				// Type 0 is an empty slot and is skipped quietly. Any other unmapped type is
				// logged, and its slot gets no progress updates.
				if( taskType[index] != 0 ) {
					Debug.LogError( "Case for " + (TaskType)taskType[index] + " undefined" );
				}
				break;
			}
		}
		
		/// <summary>
		/// Ignores the passed amount and reads Player.I.ResourcesHave instead, so gather progress
		/// follows the current total and drops when resources are spent.
		/// </summary>
		private void HandleResourcesAmountChanged( ResourcesAmount obj )
		{
			for( i = 0; i < maxNumTasks; ++i ) {
				if( resoursesIndexes.ContainsKey( i ) ) {
					taskHaveAmount[i] = Player.I.ResourcesHave[ (int)resoursesIndexes[i] ];
					// Raised once per resource-mapped slot, whether or not its value changed.
					if( event_taskChanged != null ) {
						event_taskChanged();
					}
				}
			}
			// The completion check is passed to Schedule.Action with 0.1f instead of being called
			// here. The same is done after each object event.
			Schedule.Action( () => { CheckIfTasksCompleted(); }, 0.1f, false );
		}
		
		private void HandleAfterObjectCreated( BaseObject obj )
		{
			ObjectType type = obj.ObjectType;
			// Every farm object counts as Obj_Farm01, so restore_farm tasks match any farm.
			if( obj.IsFarm ) {
				type = ObjectType.Obj_Farm01;
			}
			// A garden tree counts only when it is created in its tree state.
			if( obj.IsGardenTree && ( obj as GardenTree ).state != GardenTree.State.tree ) {
				return;
			}
			// Each slot whose type matches gains one, so two slots with the same object type both
			// advance.
			foreach( int i in objectsIndexes.Keys ) {
				if( objectsIndexes[i] == type ) {
					taskHaveAmount[i]++;
					if( event_taskChanged != null ) {
						event_taskChanged();
					}
				}
			}
			Schedule.Action( () => { CheckIfTasksCompleted(); }, 0.1f, false );
		}
		
		private void HandleBeforeObjectDestroyed( BaseObject obj )
		{
			ObjectType type = obj.ObjectType;
			
			// A waterlily with additionalInfo_1 equal to 1 is not counted.
			if( obj.IsWaterlily && obj.additionalInfo_1 == 1 ) {
				return;
			}
			
			// Variant obstacles are folded into the type the tasks use. Pits, woods and swamps go
			// to their 01 form, Bridge02 goes to Bridge01, and Stone02, Stone03, Bridge03 and
			// Bridge04 go to Obst_Stone01.
			if( obj.ObjectType == ObjectType.Obst_Pit02 || obj.ObjectType == ObjectType.Obst_Pit03 ) {
				type = ObjectType.Obst_Pit01;
			} else if( obj.ObjectType == ObjectType.Obst_Wood02 || obj.ObjectType == ObjectType.Obst_Wood03 ) {
				type = ObjectType.Obst_Wood01;
			} else if( obj.ObjectType == ObjectType.Obst_Stone02 || obj.ObjectType == ObjectType.Obst_Stone03 || obj.ObjectType == ObjectType.Obst_Bridge03 || obj.ObjectType == ObjectType.Obst_Bridge04 ) {
				type = ObjectType.Obst_Stone01;
			} else if( obj.ObjectType == ObjectType.Obst_Swamp02 || obj.ObjectType == ObjectType.Obst_Swamp03 ) {
				type = ObjectType.Obst_Swamp01;
			} else if( obj.ObjectType == ObjectType.Obst_Bridge02 ) {
				type = ObjectType.Obst_Bridge01;
			}
			// An epic building first runs CheckForUpgrade and counts only if CompliteTask is then
			// true.
			if( obj.IsEpickBuilding ) {
				( obj as Obstacle ).EpicBuilding.CheckForUpgrade();
				if( ( obj as Obstacle ).EpicBuilding.CompliteTask == false ) {
					return;
				}
			}
			// Handlers here only add one per match; no event lowers an object count.
			foreach( int i in objectsIndexes.Keys ) {
				if( objectsIndexes[i] == type ) {
					taskHaveAmount[i]++;
					if( event_taskChanged != null ) {
						event_taskChanged();
					}
				}
			}
			Schedule.Action( () => { CheckIfTasksCompleted(); }, 0.1f, false );
		}
		
		private bool CheckIfTasksCompleted()
		{
			// Checks all six slots, filled or not. One slot under its target returns false without
			// raising the event.
			for( int i = 0; i < taskAmount.Length; ++i ) {
				if( taskHaveAmount[i] < taskAmount[i] ) {
					return false;
				}
			}
			// Reached only when every slot meets its target, e.g. targets 5 and 2 with progress 5
			// and 3, and the rest at 0 of 0.
			if( event_tasksCompleted != null ) {
				event_tasksCompleted();
			}
			return true;
		}
		
		//
		// Debug methods
		//
		public void Edt_ForceWin()
		{
			// Raises event_tasksCompleted without checking any slot.
			if( event_tasksCompleted != null ) {
				event_tasksCompleted();
			}
		}
	}
}
