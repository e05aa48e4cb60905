/*
 * Creates and tracks the map's objects. LoadData turns level records into instances: each
 * ObjectType is mapped to a prefab by GetPrefab, instantiated under this transform, initialised,
 * and registered in objectsList plus typed lookups for houses, water columns, beehives, bees and
 * halls. The path queries use PathGraph to find which houses can reach a target and whether their
 * combined workers are enough. HandleWorkFinished applies a finished action by removing,
 * replacing, upgrading or restoring the object, keeping the lists in step and calling
 * GameLogicManager before destruction and after creation. LoadData needs PathGraph to be ready,
 * because it resolves each record's path point by id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Linq;




namespace TimeManagerEngine
{
	public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
	{
		/// <summary>
		/// Fallback prefab that GetPrefab returns when none of its type tests match.
		/// </summary>
		public GameObject		prefab_baseObject;

		public GameObject		prefab_worker;
		public GameObject		prefab_fireman;
		public GameObject		prefab_wizard;
		public GameObject		prefab_humorist;
		/// <summary>
		/// Indexed by the type's offset from Obj_House01, so the list must follow the enum order of
		/// house types: the third house type after Obj_House01 counts as offset 2 and uses element
		/// 2. The wizard, fireman and humorist lists work the same way from their own first type.
		/// </summary>
		public List<GameObject>	prefabs_houses;
		public List<GameObject>	prefabs_wizardHouses;
		public List<GameObject>	prefabs_firemanHouses;
		public List<GameObject>	prefabs_humoristHouses;

		public GameObject		prefab_hall;

		/// <summary>
		/// Indexed like the house lists, from Obj_Mill01, Obj_Sawmill01, Obj_Quarry01 and
		/// Obj_Mine01 respectively.
		/// </summary>
		public List<GameObject>	prefabs_mills;
		public List<GameObject>	prefabs_sawmills;
		public List<GameObject>	prefabs_quarries;
		public List<GameObject>	prefabs_mines;

		public GameObject		prefab_obstacle;
		public GameObject		prefab_buildingArea;
		public GameObject		prefab_farm;
		public GameObject		prefab_deadTree;
		public GameObject		prefab_gardenTree;
		public GameObject		prefab_stoneHeadge;
		public GameObject		prefab_waterColumn;
		public GameObject		prefab_magicTree;
		public GameObject		prefab_bees;
		public GameObject		prefab_beehives;
		public GameObject		prefab_fishnet;
		public GameObject		prefab_tower;
		public GameObject		prefab_wharf;
		public GameObject		prefab_waterlily;
		public GameObject		prefab_portal;
		public GameObject		prefab_altar;
		public GameObject		prefab_castle;
		public GameObject		prefab_kraken;
		public GameObject		prefab_statue;

		public GameObject		prefab_cableway;
		public GameObject		prefab_fern;
		public GameObject		prefab_key;
		public GameObject		prefab_crown;

		public GameObject		prefab_aircraft;
		public GameObject		prefab_beacon;
		public GameObject		prefab_bigwood;
		public GameObject		prefab_glider;
		public GameObject		prefab_gong;
		public GameObject		prefab_greatwall;
		public GameObject		prefab_helicopter;
		public GameObject		prefab_hermitage;
		public GameObject		prefab_hospital;
		public GameObject		prefab_concertHall;
		public GameObject		prefab_hourglass;
		public GameObject		prefab_iceboulder;
		public GameObject		prefab_martialarts;
		public GameObject		prefab_offroad;
		public GameObject		prefab_pandastatue;
		public GameObject		prefab_redchest;
		public GameObject		prefab_support;
		public GameObject		prefab_shelter;

		public GameObject		prefab_gremlin;
		public GameObject		prefab_chest;

		public GameObject		prefab_sleepyhead;
		public GameObject		prefab_troll;

		public wqCustomClip clip_fog_alpha;
		public wqCustomClip clip_fog_scale;

		[HideInInspector]
		public List<BaseObject>		objectsList = new List<BaseObject>();
		public List<House>			housesList = new List<House>();
		public List<WaterColumn>	waterColumnsList = new List<WaterColumn>();
		/// <summary>
		/// Keyed by additionalInfo_2. When several beehives share a key, only the first loaded is
		/// kept here; the others are still in objectsList.
		/// </summary>
		public Dictionary<int, Beehives>	beehivesList = new Dictionary<int, Beehives>();
		/// <summary>
		/// Keyed by additionalInfo_2 like beehivesList, which lets a built beehive find the bees
		/// that share its key.
		/// </summary>
		public Dictionary<int, Bees>		beesList = new Dictionary<int, Bees>();
		public List<Fireman>	firemans; 
		/// <summary>
		/// Filled by LoadData with each loaded object whose IsHall is true.
		/// </summary>
		public List<BaseMapObject> hallsList;

		/// <summary>
		/// Calls DeInit(false, 0) on every tracked object and destroys its GameObject at once, then
		/// empties every list, including firemans, which this class never fills.
		/// </summary>
		public void ClearAll()
		{
			foreach ( var obj in objectsList )
			{
				obj.DeInit ( false, 0 );
				DestroyImmediate ( obj.gameObject );
			}

			// The lists are emptied only after the loop, because removing entries inside the
			// foreach would make the enumerator throw.
			objectsList.Clear ();
			housesList.Clear ();
			waterColumnsList.Clear ();
			beehivesList.Clear ();
			beesList.Clear ();
			firemans.Clear ();
			hallsList.Clear ();
		}

		/// <summary>
		/// Deinitialises every house but leaves it in housesList and objectsList.
		/// </summary>
		public void DeInitHouses()
		{
			foreach ( var house in housesList )
				house.DeInit ( false, 0.0f );
		}

		/// <summary>
		/// Each record passes through a fixed order: position, type update, prefab lookup,
		/// instantiation, field copy, path point lookup, Init, then registration in the lists.
		/// </summary>
		public void LoadData ( List<LDObject> objects )
		{
			Vector3 pos = Vector3.zero;
			foreach ( LDObject obj in objects ) {
				pos.x = obj.pos_x;
				pos.y = obj.pos_y;

				// A small offset from y orders objects in depth: an object at y = 200 ends up
				// 0.0002 further along z than one at y = 0.
				pos.z = transform.position.z + pos.y * 0.000001f;

				// The updated type is also written back into the record, so the caller's list
				// holds the new value afterwards.
				obj.type = GameConsts.UpdateObjType(obj.type);
				GameObject prefab = GetPrefab((ObjectType)obj.type);
				GameObject new_obj = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
				new_obj.transform.parent = transform;

				BaseObject objBeh = new_obj.GetComponent<BaseObject>();
				objBeh.ObjectID					= obj.id;
				objBeh.additionalInfo_1 =  obj.additionalInfo_1;
				objBeh.additionalInfo_2 =  obj.additionalInfo_2;
				// A missing spawn point becomes Vector3.zero. A missing work point, handled below,
				// leaves newWorkPoint as the prefab set it.
				if (obj.spawnPoint != null)
				{
					objBeh.spawnPoint =  new Vector3(obj.spawnPoint.x, obj.spawnPoint.y, obj.spawnPoint.z);
				}
				else
				{
					objBeh.spawnPoint = Vector3.zero;
				}

				if ( obj.workPoint != null )
				{
					objBeh.newWorkPoint		= new Vector3 ( obj.workPoint.x, obj.workPoint.y, obj.workPoint.z );
				}

				objBeh.ObjectPathPoint = PathGraph.I.GetPathPointById ( obj.object_pointId );

				// Init runs before the object is registered. For houses, InitWorkers then runs
				// with no previous house to copy from.
				objBeh.Init ( (ObjectType)obj.type );
				objectsList.Add ( objBeh );

				// All four house kinds are stored as House in one list, so they must all derive
				// from House.
				if ( objBeh.IsHouse || objBeh.IsFiremanHouse || objBeh.IsWizardHouse || objBeh.IsHumoristHouse ) {
					housesList.Add ( objBeh as House );
					( objBeh as House ).InitWorkers ( null );
				}

				if ( objBeh.IsWaterColumn )
				{
					waterColumnsList.Add ( objBeh as WaterColumn );
				}

				if ( objBeh.IsBeeHives )
				{
					// A key that is already present is skipped rather than added again, because
					// Dictionary.Add would throw on a duplicate key.
					if(!beehivesList.ContainsKey(objBeh.additionalInfo_2))
					{
						beehivesList.Add ( objBeh.additionalInfo_2, objBeh as Beehives );
					}
				}
				if ( objBeh.IsObst_Bees )
				{
					if(!beesList.ContainsKey(objBeh.additionalInfo_2))
					{
						beesList.Add ( objBeh.additionalInfo_2, objBeh as Bees );
					}
				}
				if ( objBeh.IsHall )
					hallsList.Add ( objBeh as BaseMapObject );
			}
		}

		/// <summary>
		/// Checks are tried in order and the first match wins, so an earlier check takes a type
		/// that a later one would also accept.
		/// </summary>
		public GameObject GetPrefab(ObjectType objType)
		{
			if ( objType.IsHall () )
				return prefab_hall;
			
			if ( objType.IsHouse () )
				return prefabs_houses [ (int)objType - (int)ObjectType.Obj_House01 ];

			if ( objType.IsWizardHouse() )
				return prefabs_wizardHouses [ (int)objType - (int)ObjectType.Obj_WizardHouse01 ];

			if ( objType.IsFiremanHouse() )
				return prefabs_firemanHouses [ (int)objType - (int)ObjectType.Obj_FiremanHouse01 ];

			if ( objType.IsHumoristHouse() )
				return prefabs_humoristHouses [ (int)objType - (int)ObjectType.Obj_HumoristHouse01 ];

			// A production building that matches none of the four kinds falls through to the
			// checks below and can end with prefab_baseObject.
			if ( objType.IsProductionBuilding () )
			{
				if ( objType.IsMill() )
				return prefabs_mills [ (int)objType - (int)ObjectType.Obj_Mill01 ];

				if ( objType.IsSawmill() )
				return prefabs_sawmills [ (int)objType - (int)ObjectType.Obj_Sawmill01 ];

				if ( objType.IsQuarry() )
				return prefabs_quarries [ (int)objType - (int)ObjectType.Obj_Quarry01 ];

				if ( objType.IsMine() )
					return prefabs_mines [ (int)objType - (int)ObjectType.Obj_Mine01 ];
			}

			if ( objType.IsFarm() )
				return prefab_farm;

			// Kraken, sleepyhead and troll are tested before the general obstacle and resource
			// check, so each gets its own prefab even if that check also covers it.
			if ( objType.IsKraken() )
				return prefab_kraken;
			
			if (objType.IsObst_Sleepyhead())
				return prefab_sleepyhead;
			
			if (objType.IsObst_Troll())
				return prefab_troll;		

			if ( objType.IsObstacle () || objType.IsResource() )
				return prefab_obstacle;

			if ( objType == ObjectType.Obj_BuildingPlace )
				return prefab_buildingArea;

			if ( objType.IsDeadTree () )
				return prefab_deadTree;

			if ( objType.IsGardenTree () )
				return prefab_gardenTree;

			if ( objType.IsStoneheadge () )
				return prefab_stoneHeadge;

			if ( objType.IsWaterColumn () )
				return prefab_waterColumn;

			if ( objType.IsMagicTree () )
				return prefab_magicTree;

			if ( objType.IsObst_Bees () )
				return prefab_bees;

			if ( objType.IsBeeHives () )
				return prefab_beehives;

			if ( objType.IsFishNet () )
				return prefab_fishnet;

			if ( objType.IsTower () )
				return prefab_tower;

			if ( objType.IsCastle () )
				return prefab_castle;

			if ( objType.IsWharf () )
				return prefab_wharf;

			if ( objType.IsWaterlily () )
				return prefab_waterlily;

			if ( objType.IsPortal () )
				return prefab_portal;

			if ( objType.IsCableway () )
				return prefab_cableway;

			if ( objType.IsAltar () )
				return prefab_altar;

			if ( objType.IsKey () )
				return prefab_key;

			if ( objType.IsCrown () )
				return prefab_crown;

			if ( objType.IsStatue () )
				return prefab_statue;

			if ( objType.IsAircraft () )
				return prefab_aircraft;

			if ( objType.IsBeacon () )
				return prefab_beacon;

			if ( objType.IsBigwood () )
				return prefab_bigwood;

			if ( objType.IsGlider () )
				return prefab_glider;

			if ( objType.IsGong () )
				return prefab_gong;

			if ( objType.IsGreatwall () )
				return prefab_greatwall;

			if ( objType.IsHelicopter () )
				return prefab_helicopter;

			if ( objType.IsHermitage () )
				return prefab_hermitage;

			if ( objType.IsHermitage () )
				return prefab_hermitage;

			if ( objType.IsHospital () )
				return prefab_hospital;
			
			if ( objType.IsConcertHall () )
				return prefab_concertHall;

			if ( objType.IsHourglass () )
				return prefab_hourglass;

			if ( objType.IsIceboulder () )
				return prefab_iceboulder;

			if ( objType.IsMartialarts () )
				return prefab_martialarts;

			if ( objType.IsOffroad () )
				return prefab_offroad;

			if ( objType.IsPandastatue () )
				return prefab_pandastatue;

			if ( objType.IsRedchest () )
				return prefab_redchest;

			if ( objType.IsShelter () )
				return prefab_shelter;

			if ( objType.IsSupport () )
				return prefab_support;

			if ( objType == ObjectType.kObject_Enemy_Gremlin )
				return prefab_gremlin;

			if ( objType == ObjectType.kObject_Enemy_Chest )
				return prefab_chest;

			return prefab_baseObject;
		}

		/// <summary>
		/// Maps each house that can reach target to its path. Houses with no way there are left
		/// out. A null houses argument means every tracked house.
		/// </summary>
		Dictionary<PathInfo, House>				GetHousesWithPathesTo	( BaseObject target, List<House> houses, bool ignoreObstacles = false )
		{
			Dictionary<PathInfo, House> pathes = new Dictionary<PathInfo, House> ();

			if ( houses == null )
				houses = housesList;

			foreach ( House house in houses )
			{
				PathInfo path = null;
				// A house that is itself the target gets a one-point path of length 1 and is never
				// sent to PathGraph.
				if ( house == target )
				{
					path = new PathInfo ();
					path.Add ( target.ObjectPathPoint );
					path.length = 1f;
				}
				else
				{
					path = PathGraph.I.CalculatePath ( house.ObjectPathPoint, target.ObjectPathPoint, ignoreObstacles );
				}

				// PNT_NO_WAY is the length that marks an unreachable target. Mathf.Approximately
				// is used because the value is a float.
				if ( !Mathf.Approximately ( path.length, PathPointToFind.PNT_NO_WAY ) )
					pathes.Add ( path, house );
			}

			return pathes;
		}

		/// <summary>
		/// For each needed worker type, keeps only the houses of that type and merges their
		/// reachable paths into one dictionary. The paths are the keys and the houses are the
		/// values.
		/// </summary>
		public	Dictionary<PathInfo, House>		GetPathesToPerformAction ( BaseObject objToWork, List<ResourceType> neededHouseTypes, bool ignoreObstacles )
		{
			Dictionary<PathInfo, House> rez = new Dictionary<PathInfo, House> ();
			foreach ( var curHouseType in neededHouseTypes )
			{
				var houses = housesList.Where(h => h.workerType == curHouseType).ToList();
				var pathes = GetHousesWithPathesTo ( objToWork, houses, ignoreObstacles );

				pathes.Do(it => rez.Add(it.Key, it.Value));
			}

			return rez;
		}

		/// <summary>
		/// Adds up workersCount per worker type over every house that can reach the object with
		/// obstacles taken into account. Example: two reachable houses of one type with 2 and 3
		/// workers give 5 for that type. IsEnoughWorkers then checks the total against the
		/// requirement.
		/// </summary>
		public bool PathExists ( BaseObject objToWork, ResourcesAmount workersAmount )
		{
			var potentialHouses = GetPathesToPerformAction ( objToWork, workersAmount.WorkersTypes, false );
			var workers = new ResourcesAmount ();
			potentialHouses.Values.Do(house => workers [ house.workerType ] += house.workersCount);

			return workers.IsEnoughWorkers(workersAmount);
		}


		public void HandleWorkFinished ( BaseMapObject obj, ActionType action )
		{
			Debug.Log ( "HandleWorkFinished " + action + " " + obj );

			var res = wqLocalSingletonBehaviour<GameLogicManager>.I.GetReward(action, obj);

			// Taking from a hall moves resources rather than destroying anything. The action's
			// amount, with workers reset, is taken with the hall as source and added back with a
			// null source.
			if ( obj.IsHall && action == ActionType.Act_Res_Take )
			{
				Player.I.DecreaseResources ( wqLocalSingletonBehaviour<GameLogicManager>.I.GetResourcesAmountForAction ( action, obj ).ResetWorkers(), obj );
				Player.I.AddResources ( wqLocalSingletonBehaviour<GameLogicManager>.I.GetResourcesAmountForAction ( action, obj ).ResetWorkers(), null );
				res = null;
			}
			else
			{
				res = wqLocalSingletonBehaviour<GameLogicManager>.I.GetReward ( action, obj );
			}

			// Removal applies to every object but a hall. Ordinary objects are deinitialised with
			// a 0.1 delay and leave objectsList only if DeInit returns true. Ferns that are not
			// keys or crowns leave the list and are deinitialised at once. Keys, crowns and epic
			// builds stay in the list and are not deinitialised here.
			if ( action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take ) {
				if ( !obj.IsHall )
				{
					wqLocalSingletonBehaviour<GameLogicManager>.I.BeforeObjectDestroyed ( obj );

					if ( !obj.IsFern && !obj.ObjectType.IsKey() && !obj.ObjectType.IsCrown () && !obj.ObjectType.IsEpicBuild() )
					{
						if ( obj.DeInit ( true, 0.1f ) )
							objectsList.Remove ( obj );
					}
					else
					{
						if ( !obj.ObjectType.IsKey() &&
							 !obj.ObjectType.IsCrown() &&
							 obj.IsFern )
						{
							objectsList.Remove ( obj );
							obj.DeInit ( true, 0 );
						}

					}
				}
			}


			// Assumes every non-hall object taking Act_Res_Take is an Obstacle. If it has a
			// creator, the reward comes from the creator: an altar's reward is looked up by this
			// object's type, and any other creator gives its Act_Res_Product reward.
			if ( action == ActionType.Act_Res_Take && !obj.IsHall && ( obj as Obstacle ).creator != ObjectType.Obj_None )
			{
				if ( ( obj as Obstacle ).creator == ObjectType.Obj_Altar )
					res = wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetAltarReward ( obj.ObjectType );
				else
					res = wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetReward ( ( obj as Obstacle ).creator, ActionType.Act_Res_Product );
			}

			// Demolishing replaces the object with a building place at the same position, ID and
			// path point. A house is dropped from housesList first, and CreateBuilding does not
			// add a building place back to it.
			if ( action == ActionType.Act_Obj_Demolish )
			{
				Debug.Log ( "demolish item" );
				
				wqLocalSingletonBehaviour<GameLogicManager>.I.BeforeObjectDestroyed ( obj );

				if ( obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse )
					housesList.Remove ( obj as House );

				objectsList.Remove ( obj );
				obj.DeInit ( true, 0 );
				CreateBuilding ( obj, ObjectType.Obj_BuildingPlace );
			}

			if ( action == ActionType.Act_Obj_Upgrade )
			{
				BaseMapObject newObj = null;

				// Farms and garden trees are upgraded in place. Random.Range with int bounds
				// excludes the upper one, so treeNum is 2 to 5.
				if ( obj.IsFarm )
				{
					newObj = obj;
					( obj as Farm ).Restore();
				}
				else if(obj.IsGardenTree)
				{
					newObj = obj;
					(obj as GardenTree).treeNum = UnityEngine.Random.Range(2,6);
					(obj as GardenTree).SetState(GardenTree.State.tree);
				}
				else
				{
					// Other objects are replaced by their upgrade type. The new house takes its
					// workers from the old one before the old house leaves housesList, and
					// CreateBuilding has already added the new house.
					var upgradeType = GameConsts.GetUpgradeType ( obj.ObjectType );
					obj.DeInit ( true, 0 );
					objectsList.Remove ( obj );
					newObj = CreateBuilding ( obj, upgradeType );

					if ( obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse ) {
						( newObj as House ).InitWorkers ( obj as House );
						housesList.Remove ( obj as House );
					}
					else if ( obj.IsMill || obj.IsMine || obj.IsSawmill || obj.IsQuarry )
					{
						// An upgraded production building keeps the old spawn point and product.
						// The product is reparented to the new building so it stays attached after
						// the old one is deinitialised.
						var upgProdBuilding = newObj as ProductionBuilding;
						upgProdBuilding.spawnPoint = obj.spawnPoint;
						upgProdBuilding.product = ( obj as ProductionBuilding ).product;
						if ( upgProdBuilding.product != null )
							upgProdBuilding.product.transform.parent = upgProdBuilding.transform;
					}
				}

				// Called for both in-place and replacement upgrades, so newObj is the object that
				// stays on the map.
				wqLocalSingletonBehaviour<GameLogicManager>.I.AfterObjectCreated ( newObj );

			}

			if ( action == ActionType.Act_Obj_Build )
			{
				BaseMapObject newObj = null;

				// Restorable objects are rebuilt in place by their own Restore, or Activate for a
				// portal, and stay in every list.
				if ( obj.IsDeadTree )
				{
					( obj as DeadTree ).Restore ();
					newObj = obj;
				}
				else if(obj.IsGardenTree)
				{
					(obj as GardenTree).SetState(GardenTree.State.sprout);
					newObj = obj;
				}
				else if ( obj.IsStoneheadge )
				{
					( obj as Stoneheadge ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsMagicTree )
				{
					( obj as MagicTree ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsWaterColumn )
				{
					( obj as WaterColumn ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsBeeHives )
				{
					( obj as Beehives ).Restore ();
					newObj = obj;
					// Building a beehive also hides the bees that share its additionalInfo_2. They
					// leave objectsList only if DeInit returns true, and they are not removed from
					// beesList.
					if(beesList.ContainsKey(obj.additionalInfo_2))
					{
						beesList[obj.additionalInfo_2].HideBees();
						if(beesList[obj.additionalInfo_2].DeInit(true, 0.5f))
						objectsList.Remove ( beesList[obj.additionalInfo_2] );
					}
				}
				else if ( obj.IsFishNet )
				{
					( obj as FishNet ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsTower )
				{
					( obj as Tower ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsWharf )
				{
					( obj as Wharf ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsPortal )
				{
					( obj as Portal ).Activate ();
					newObj = obj;
				}
				else if ( obj.IsCableway ) {
					( obj as Cableway ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsAltar ) {
					( obj as Altar ).Restore ();
					newObj = obj;
				}
				else if ( obj.IsStatue ) {
					( obj as Statue ).Restore ();
					newObj = obj;
				}
				else
				{
					// Any other object is treated as a BuildingArea and replaced by its objToBuild
					// type. The spawn point is copied here because CreateBuilding does not copy
					// it.
					var objType = ( obj as BuildingArea ).objToBuild;
					obj.DeInit ( true, 0 );
					objectsList.Remove ( obj );
					newObj = CreateBuilding ( obj, objType );
					newObj.spawnPoint = obj.spawnPoint;

					if ( newObj.IsHouse || newObj.IsFiremanHouse || newObj.IsWizardHouse || newObj.IsHumoristHouse ) {
						( newObj as House ).InitWorkers ( obj as House );
						res = null;
					}

				}

				wqLocalSingletonBehaviour<GameLogicManager>.I.AfterObjectCreated ( newObj );
			}

			// Finished work on a farm reinitialises the farm so it can be worked again.
			if ( action == ActionType.Act_Obj_Work && obj.IsFarm )
				( obj as Farm ).InitFarm ();
		}

		public void HandleWorkStarted ( BaseMapObject obj, ActionType action )
		{
		}

		/// <summary>
		/// The new instance takes the replaced object's position, ObjectID and path point. It is
		/// added to objectsList, and to housesList if it is a house kind, but not to the other
		/// lookups. It returns null when the new component is not a BaseMapObject.
		/// </summary>
		BaseMapObject CreateBuilding ( BaseObject insteadOf, ObjectType objType )
		{
			var prefab = GetPrefab(objType);

			GameObject newObj = (GameObject)Instantiate(prefab, insteadOf.transform.position, Quaternion.identity);
			newObj.transform.parent = transform;
			BaseObject newObjBeh = newObj.GetComponent<BaseObject>();
			newObjBeh.ObjectID = insteadOf.ObjectID;
			newObjBeh.ObjectPathPoint = insteadOf.ObjectPathPoint;
			newObjBeh.Init(objType);
			objectsList.Add(newObjBeh);

			if (objType.IsHouse() || objType.IsFiremanHouse() || objType.IsWizardHouse() || objType.IsHumoristHouse())
				housesList.Add(newObjBeh as House);

			return newObjBeh as BaseMapObject;
		}

		void OnBGColliderClicked ()
		{
			wqLocalSingletonBehaviour<GameLogicManager>.I.ResetSelectedObject ();
		}

		/// <summary>
		/// Linear search of objectsList. Returns the first object with the ID, or null if none
		/// matches.
		/// </summary>
		public BaseObject GetObjectById(int id)
		{
			return objectsList.FirstOrDefault(a => a.ObjectID == id);
		}
	}
}
