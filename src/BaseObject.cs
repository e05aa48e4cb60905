/*
 * Holds what every level object shares: a type that picks its sprite, an id, and the path point it
 * stands on, kept in step with that point's PointObjects list. Init stores the type and sets the
 * sprite, DeInit takes the object off its point and can destroy it, and each Is* property asks
 * GameConsts about the stored type. Subclasses extend Init, DeInit, GetClosestFreeWorkPoint and
 * OnPathPointChanged.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	// Root of every level object: its type, id, path point, sprite and click item.
	public class BaseObject : MonoBehaviour
	{
		#region Fields

		[Header("BaseObject Fields")]
		public tk2dSprite spriteObject;
		public tk2dSpriteCollectionData objectsAtlas;
		public tk2dUIItem uiItem;

		// Work point of objects that have no work points of their own (enemies, portals)
		public WorkPoint fakeWorkPoint = new WorkPoint();

		/// <summary>
		/// Init resets this to Act_None.
		/// </summary>
		[HideInInspector]
		public ActionType currentAction_passive = ActionType.Act_None;

		/// <summary>
		/// Both info fields go into the sprite name Init builds, so they must be set before Init;
		/// both 0 keeps the plain type name.
		/// </summary>
		[HideInInspector]
		public int additionalInfo_1;
		[HideInInspector]
		public int additionalInfo_2;

		[HideInInspector]
		public Vector3 spawnPoint;
		[HideInInspector]
		public Vector3 newWorkPoint;

		/// <summary>
		/// DeInit takes the object out of this point's list but leaves the field set.
		/// </summary>
		protected PathPoint objectPathPoint;

		// Serialized: a prefab that is never Init-ed (the fern's mammoth) carries its type
		[SerializeField]
		private ObjectType objectType = ObjectType.Obj_None;

		#endregion

		#region Properties

		public ObjectType ObjectType { get { return objectType; } }

		public int ObjectID { get; set; }

		/// <summary>
		/// Starts at 1, so a reward multiplied by it stays unchanged until something sets it.
		/// </summary>
		public int RewardMultiplier { get; set; } = 1;

		// Setting it moves the object from the old point's objects to the new one's
		public PathPoint ObjectPathPoint
		{
			get { return objectPathPoint; }
			set
			{
				// On the first assignment there is no old point to leave.
				if (objectPathPoint != null)
				{
					objectPathPoint.PointObjects.Remove(this);
				}

				objectPathPoint = value;
				// The value must be non-null, since its PointObjects list is used at once.
				objectPathPoint.PointObjects.Add(this);

				// The hook runs after both lists are updated, so an override already sees the
				// object in the new point's PointObjects.
				OnPathPointChanged();
			}
		}

		public bool IsAltar { get { return GameConsts.IsAltar(objectType); } }
		public bool IsBeeHives { get { return GameConsts.IsBeeHives(objectType); } }
		public bool IsBuildingPlace { get { return GameConsts.IsBuildingPlace(objectType); } }
		public bool IsCableway { get { return GameConsts.IsCableway(objectType); } }
		public bool IsCastle { get { return GameConsts.IsCastle(objectType); } }
		public bool IsDeadTree { get { return GameConsts.IsDeadTree(objectType); } }
		public bool IsEpickBuilding { get { return GameConsts.IsEpicBuild(objectType); } }
		public bool IsFarm { get { return GameConsts.IsFarm(objectType); } }
		public bool IsFern { get { return GameConsts.IsObst_Fern(objectType); } }
		public bool IsFiremanHouse { get { return GameConsts.IsFiremanHouse(objectType); } }
		public bool IsFishNet { get { return GameConsts.IsFishNet(objectType); } }
		public bool IsGardenTree { get { return GameConsts.IsGardenTree(objectType); } }
		public bool IsGremlin { get { return GameConsts.IsGremlin(objectType); } }
		public bool IsHall { get { return GameConsts.IsHall(objectType); } }
		public bool IsHouse { get { return GameConsts.IsHouse(objectType); } }
		public bool IsHumoristHouse { get { return GameConsts.IsHumoristHouse(objectType); } }
		public bool IsKraken { get { return GameConsts.IsKraken(objectType); } }
		public bool IsMagicTree { get { return GameConsts.IsMagicTree(objectType); } }
		public bool IsMill { get { return GameConsts.IsMill(objectType); } }
		public bool IsMine { get { return GameConsts.IsMine(objectType); } }
		public bool IsObst_Bees { get { return GameConsts.IsObst_Bees(objectType); } }
		public bool IsObstacle { get { return GameConsts.IsObstacle(objectType); } }
		public bool IsPortal { get { return GameConsts.IsPortal(objectType); } }
		public bool IsProductionBuilding { get { return GameConsts.IsProductionBuilding(objectType); } }
		public bool IsQuarry { get { return GameConsts.IsQuarry(objectType); } }
		public bool IsResource { get { return GameConsts.IsResource(objectType); } }
		public bool IsSawmill { get { return GameConsts.IsSawmill(objectType); } }
		public bool IsStatue { get { return GameConsts.IsStatue(objectType); } }
		public bool IsStoneheadge { get { return GameConsts.IsStoneheadge(objectType); } }
		public bool IsTower { get { return GameConsts.IsTower(objectType); } }
		public bool IsWaterColumn { get { return GameConsts.IsWaterColumn(objectType); } }
		public bool IsWaterlily { get { return GameConsts.IsWaterlily(objectType); } }
		public bool IsWharf { get { return GameConsts.IsWharf(objectType); } }
		public bool IsWizardHouse { get { return GameConsts.IsWizardHouse(objectType); } }

		#endregion

		#region Init

		public virtual void Init(ObjectType objType)
		{
			objectType = objType;
			currentAction_passive = ActionType.Act_None;

			// an object may have no sprite
			if (spriteObject != null)
			{
				// The sprite name is derived from the type and both info fields, as GetSpriteName
				// builds it.
				spriteObject.SetSprite(objectsAtlas, GetSpriteName(objType, additionalInfo_1, additionalInfo_2));
			}
		}

		// Takes the object off its path point and destroys it when asked
		public virtual bool DeInit(bool destroy = false, float destroyDelay = 0f)
		{
			if (objectPathPoint != null)
			{
				objectPathPoint.PointObjects.Remove(this);
			}

			if (destroy)
			{
				// With a delay the GameObject stays alive until it passes; here the method returns
				// true in every case.
				Destroy(gameObject, destroyDelay);
			}

			return true;
		}

		#endregion

		#region Logic

		public virtual WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
		{
			// Every caller gets the same fakeWorkPoint, whatever the worker's position.
			return fakeWorkPoint;
		}

		protected virtual void OnPathPointChanged()
		{
		}

		// Sprite name of a type and its additional info, e.g. "obst_wood01" or "obj_portal_1_0_disabled"
		public static string GetSpriteName(ObjectType objType, int info1, int info2)
		{
			// The enum name lowered, e.g. Obj_Portal gives "obj_portal".
			string spriteName = objType.ToString().ToLowerInvariant();

			if (info1 != 0 || info2 != 0)
			{
				// Info 2 and 3 on Obj_Portal give "obj_portal_2_3"; a nonzero value in either
				// field adds both.
				spriteName += "_" + info1 + "_" + info2;
			}

			// A portal with info 1 waits to be activated
			if (objType == ObjectType.Obj_Portal && info1 == 1)
			{
				// The suffix comes after the info part, so it always ends the name.
				spriteName += "_disabled";
			}

			return spriteName;
		}

		#endregion
	}
}
