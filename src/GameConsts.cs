/*
 * Holds the game's fixed rules for four jobs: how long each action takes, which category an
 * ObjectType value falls into, what the next level of an upgradable building is, and which text
 * key describes an object, task or achievement. Nearly everything is a stateless switch or
 * comparison. The exception is GetEpicInfoName, which reads the shared
 * EpicBuildingsController.Instance and its current level at call time. The category checks build
 * on one another: IsObstacle and IsEpicBuild combine the single-value tests, and GetUpgradeType
 * uses the house and production tests to decide whether an enum name may be parsed for a level
 * suffix. The text lookups return string.Empty for values they do not map, except that epic
 * lookups can also return null.
 */
using UnityEngine;
using System;
using System.Reflection;

///<summary>
///Game constants
///</summary>
namespace TimeManagerEngine
{
	/// <summary>
	/// Declared static and top-level so that the methods taking "this ObjectType" work as extension
	/// methods, as in type.IsHouse(). Methods without "this", such as IsBuildingPlace, IsFood,
	/// IsObst_Stone, IsFiord or IsGremlin, can only be called as GameConsts.Method(type).
	/// </summary>
	public static class GameConsts
	{

#region ActionTime
		/// <summary>
		/// Maps an action to its fixed duration. The unit is whatever the caller measures time in;
		/// this method only supplies the number. For example, Act_Res_Take yields 0.1f, which is
		/// fifty times shorter than the 5.0f of Act_Obj_Build.
		/// </summary>
		public static float GetActionTime (ActionType act)
		{
			// The switch has no default label. Any ActionType not listed, including an int cast to
			// ActionType that names no member, leaves the switch and reaches the final return.
			switch (act) {
			// Build, upgrade and demolish share the same 5.0f duration, so changing one does not
			// change the others.
			case ActionType.Act_Obj_Build:
				return 5.0f;

			case ActionType.Act_Obj_Upgrade:
				return 5.0f;

			// Work and obstacle removal both take 3.0f.
			case ActionType.Act_Obj_Work:
				return 3.0f;

			case ActionType.Act_Obj_Demolish:
				return 5.0f;

			case ActionType.Act_Res_Take:
				return 0.1f;

			case ActionType.Act_Obst_Remove:
				return 3.0f;
			
			// SpeedUpProduction is the longest listed duration at 20.0f, four times that of a
			// build.
			case ActionType.Act_Obj_SpeedUpProduction:
				return 20.0f;
			}
		
			// Unlisted actions get a duration of zero rather than an error.
			return 0.0f;
		}
#endregion

#region ObjectTypes
        /// <summary>
        /// A plain static method rather than an extension, so it must be called as
        /// GameConsts.IsBuildingPlace(type).
        /// </summary>
        public static bool IsBuildingPlace(ObjectType objType)
        {
            return (objType == ObjectType.Obj_BuildingPlace);
        }
        public static bool IsHouse(this ObjectType objType)
        {
            // This is a range test on the numeric values. It holds only while Obj_House01 to
            // Obj_House03 are declared consecutively in ObjectType; any member given a value
            // between them would also count as a house. IsMill, IsSawmill, IsQuarry and IsMine
            // rely on the same ordering.
            return ((objType >= ObjectType.Obj_House01) && (objType <= ObjectType.Obj_House03));
        }
        public static bool IsFiremanHouse(this ObjectType objType)
        {
            // Each member is compared for equality, so unlike IsHouse this result does not depend
            // on the declaration order of the enum. The wizard, humorist and farm checks work the
            // same way.
            return ((objType == ObjectType.Obj_FiremanHouse01) || (objType == ObjectType.Obj_FiremanHouse02) || (objType == ObjectType.Obj_FiremanHouse03));
        }
        public static bool IsWizardHouse(this ObjectType objType)
        {
            return ((objType == ObjectType.Obj_WizardHouse01) || (objType == ObjectType.Obj_WizardHouse02) || (objType == ObjectType.Obj_WizardHouse03));
        }
        public static bool IsHumoristHouse(this ObjectType objType)
        {
            return ((objType == ObjectType.Obj_HumoristHouse01) || (objType == ObjectType.Obj_HumoristHouse02) || (objType == ObjectType.Obj_HumoristHouse03));
        }
        public static bool IsMill(this ObjectType objType)
        {
            // Uses the same range rule as IsHouse: Obj_Mill01 through Obj_Mill03, plus every value
            // numerically between them.
            return ((objType >= ObjectType.Obj_Mill01) && (objType <= ObjectType.Obj_Mill03));
        }
        public static bool IsSawmill(this ObjectType objType)
        {
            return ((objType >= ObjectType.Obj_Sawmill01) && (objType <= ObjectType.Obj_Sawmill03));
        }
        public static bool IsQuarry(this ObjectType objType)
        {
            return ((objType >= ObjectType.Obj_Quarry01) && (objType <= ObjectType.Obj_Quarry03));
        }
        public static bool IsMine(this ObjectType objType)
        {
            return ((objType >= ObjectType.Obj_Mine01) && (objType <= ObjectType.Obj_Mine03));
        }
        public static bool IsFarm(this ObjectType objType)
        {
            // Four farm variants are compared one by one. GetUpgradeType treats all four alike.
            return ((objType == ObjectType.Obj_Farm01) || (objType == ObjectType.Obj_Farm02) || (objType == ObjectType.Obj_Farm03) || (objType == ObjectType.Obj_Farm04));
        }
        public static bool IsObstacle(this ObjectType objType)
        {
            // Besides the Obst_ groups, this also takes in every IsEpicBuild value. It therefore
            // returns true for Res_Crown, Res_Key, Obj_Castle and Obj_ConcertHall, which do not
            // carry the Obst_ prefix. Obst_Bees is not among the checks, so IsObstacle(Obst_Bees)
            // is false.
            return (IsObst_Bridge(objType) || IsObst_Pit(objType) || IsObst_Stone(objType) || IsObst_Swamp(objType) || IsObst_Wood(objType) || IsObst_Sleepyhead(objType) || IsObst_Troll(objType) || IsObst_Waterlily(objType) || IsObst_Fern(objType)
                || IsObst_Kraken(objType) || IsEpicBuild(objType));
        }
        public static bool IsResource(this ObjectType objType)
        {

            // The test works on the enum's name text rather than its value. Res_Crown and Res_Key
            // both start with "Res_" and would otherwise pass the prefix test below. They are
            // excluded here and are reported instead by IsEpicBuild through IsCrown and IsKey.
            if ((objType.ToString() == "Res_Crown"))
                return false;
            if ((objType.ToString() == "Res_Key"))
                return false;
            // Example: Res_Gem formats as "Res_Gem" and passes. An integer that names no member
            // formats as digits and fails. Each call formats the name as a string, which costs
            // more than the value comparisons around it.
            return objType.ToString().StartsWith("Res_");
        }
        /// <summary>
        /// Internal, so it is visible only inside this assembly. It is used by IsEpicBuild.
        /// </summary>
        internal static bool IsKey(this ObjectType objType)
        {
            return (objType == ObjectType.Res_Key);
        }
        internal static bool IsEpicBuild(this ObjectType objType)
        {
            // The union of the single-value epic checks. It mixes Obst_ members, Obj_ members
            // (Castle, ConcertHall) and Res_ members (Crown, Key), so the prefix of a name does
            // not tell whether it is epic. IsKraken is not part of it.
            return (IsAircraft(objType) || IsBeacon(objType) || IsBigwood(objType) || IsGlider(objType) || IsGong(objType)
                || IsGreatwall(objType) || IsHelicopter(objType) || IsHermitage(objType) || IsHospital(objType)
                || IsConcertHall(objType) || IsHourglass(objType) || IsIceboulder(objType) || IsMartialarts(objType)
                || IsOffroad(objType) || IsPandastatue(objType) || IsRedchest(objType) || IsSupport(objType) || IsShelter(objType) || IsCrown(objType) || IsKey(objType) 
                || IsCastle(objType) || IsFiord(objType) || IsTreeHouse(objType));
        }
        internal static bool IsAircraft(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Aircraft);
        }

        internal static bool IsBeacon(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Beacon);
        }

        internal static bool IsBigwood(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Bigwood);
        }

        internal static bool IsGlider(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Glider);
        }

        internal static bool IsGong(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Gong);
        }

        internal static bool IsGreatwall(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Greatwall);
        }

        internal static bool IsHelicopter(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Helicopter);
        }

        /// <summary>
        /// Performs the same test as IsObst_Kraken. Neither is part of IsEpicBuild; IsObstacle
        /// reaches Obst_Kraken through IsObst_Kraken.
        /// </summary>
        internal static bool IsKraken(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Kraken);
        }
        internal static bool IsHermitage(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Hermitage);
        }

        internal static bool IsHospital(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Hospital);
        }

        /// <summary>
        /// The only Obj_ member checked here. Through IsEpicBuild it also makes IsObstacle true for
        /// Obj_ConcertHall.
        /// </summary>
        internal static bool IsConcertHall(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_ConcertHall);
        }

        internal static bool IsHourglass(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Hourglass);
        }

        internal static bool IsIceboulder(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Iceboulder);
        }

        internal static bool IsMartialarts(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Martialarts);
        }

        internal static bool IsOffroad(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Offroad);
        }

        /// <summary>
        /// This method and IsTreeHouse lack "this", so unlike the epic checks around them they can
        /// only be called as GameConsts.IsFiord(type) or GameConsts.IsTreeHouse(type).
        /// </summary>
        internal static bool IsFiord(ObjectType objType)
        {
            return (objType == ObjectType.Obst_Fiord);
        }

        internal static bool IsTreeHouse(ObjectType objType)
        {
            return (objType == ObjectType.Obst_Treehouse);
        }

        internal static bool IsPandastatue(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Pandastatue);
        }

        internal static bool IsRedchest(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Redchest);
        }

        internal static bool IsSupport(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Support);
        }

        internal static bool IsShelter(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Shelter);
        }

        /// <summary>
        /// The food, wood, stone and gem checks each match one Res_ member. All four also satisfy
        /// IsResource.
        /// </summary>
        public static bool IsFood(ObjectType objType)
        {
            return (objType == ObjectType.Res_Food);
        }

        /// <summary>
        /// Res_Crown is counted as epic here and is excluded from IsResource. It also reaches
        /// IsObstacle through IsEpicBuild.
        /// </summary>
        internal static bool IsCrown(this ObjectType objType)
        {
            return (objType == ObjectType.Res_Crown);
        }

        public static bool IsWood(ObjectType objType)
        {
            return (objType == ObjectType.Res_Wood);
        }
        public static bool IsStone(ObjectType objType)
        {
            return (objType == ObjectType.Res_Stone);
        }
        public static bool IsGem(ObjectType objType)
        {
            return (objType == ObjectType.Res_Gem);
        }

        /// <summary>
        /// Checks four bridge variants. As with the other Obst_ groups, each member is compared
        /// directly, so enum order does not matter.
        /// </summary>
        public static bool IsObst_Bridge(ObjectType objType)
        {
            return ((objType == ObjectType.Obst_Bridge01) || (objType == ObjectType.Obst_Bridge02) || (objType == ObjectType.Obst_Bridge03) || (objType == ObjectType.Obst_Bridge04));
        }

        public static bool IsObst_Fern(ObjectType objType)
        {
            // Only Obst_Fern01 is compared.
            return (objType == ObjectType.Obst_Fern01);
        }

        public static bool IsObst_Kraken(ObjectType objType)
        {
            return (objType == ObjectType.Obst_Kraken);
        }

        public static bool IsObst_Waterlily(ObjectType objType)
        {
            return (objType == ObjectType.Obst_Waterlily);
        }

        public static bool IsObst_Stone(ObjectType objType)
        {
            // The stone, wood, swamp and pit obstacles each have three numbered variants, matched
            // explicitly rather than by range.
            return ((objType == ObjectType.Obst_Stone01) || (objType == ObjectType.Obst_Stone02) || (objType == ObjectType.Obst_Stone03));
        }
        public static bool IsObst_Wood(ObjectType objType)
        {
            return ((objType == ObjectType.Obst_Wood01) || (objType == ObjectType.Obst_Wood02) || (objType == ObjectType.Obst_Wood03));
        }
        public static bool IsObst_Swamp(ObjectType objType)
        {
            return ((objType == ObjectType.Obst_Swamp01) || (objType == ObjectType.Obst_Swamp02) || (objType == ObjectType.Obst_Swamp03));
        }
        public static bool IsObst_Pit(ObjectType objType)
        {
            return ((objType == ObjectType.Obst_Pit01) || (objType == ObjectType.Obst_Pit02) || (objType == ObjectType.Obst_Pit03));
        }

        /// <summary>
        /// This and the following single-value Obj_ checks are not part of IsObstacle or
        /// IsEpicBuild, except IsCastle, which IsEpicBuild includes.
        /// </summary>
        public static bool IsDeadTree(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_DeadTree);
        }
        public static bool IsGardenTree(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_GardenTree);
        }
        public static bool IsStoneheadge(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Stoneheadge);
        }
        public static bool IsMagicTree(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_MagicTree);
        }
        /// <summary>
        /// Obst_Bees has its own check, but IsObstacle does not call it.
        /// </summary>
        public static bool IsObst_Bees(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Bees);
        }
        public static bool IsBeeHives(this ObjectType objType)
        {
            // The enum member is spelled Obj_Behives. ObjectTypeToInfoName matches the same
            // member.
            return (objType == ObjectType.Obj_Behives);
        }
        public static bool IsFishNet(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_FishNet);
        }
        public static bool IsTower(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Tower);
        }
        /// <summary>
        /// Part of IsEpicBuild, which means IsObstacle(Obj_Castle) is true.
        /// </summary>
        public static bool IsCastle(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Castle);
        }
        public static bool IsStatue(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Statue);
        }
        public static bool IsWharf(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Wharf);
        }

        /// <summary>
        /// Tests the same value as IsObst_Waterlily, but in extension-method form.
        /// </summary>
        public static bool IsWaterlily(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Waterlily);
        }

        public static bool IsPortal(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Portal);
        }

        public static bool IsCableway(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Cableway);
        }

        public static bool IsAltar(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Altar);
        }

        public static bool IsWaterColumn(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_WaterColumn);
        }

        /// <summary>
        /// Production buildings are mills, mines, quarries and sawmills at any of their three
        /// levels; farms are not included. This is one of the groups GetUpgradeType accepts for
        /// level parsing.
        /// </summary>
        public static bool IsProductionBuilding(this ObjectType objType)
        {
            return (IsMill(objType)
                    || IsMine(objType)
                    || IsQuarry(objType)
                    || IsSawmill(objType));
        }

        public static bool IsHall(this ObjectType objType)
        {
            return (objType == ObjectType.Obj_Hall);
        }

		/// <summary>
		/// A plain static method; it compares against a member that follows the kObject_ naming.
		/// IsChest below works the same way.
		/// </summary>
		public static bool IsGremlin(ObjectType objType) {
			return objType == ObjectType.kObject_Enemy_Gremlin;
		}

		public static bool IsChest(ObjectType objType) {
			return objType == ObjectType.kObject_Enemy_Chest;
		}

        public static bool IsObst_Sleepyhead(this ObjectType objType)
        {
            // Matches the member as it is spelled, Obst_Slepyhead. ObjectTypeToInfoName uses the
            // same member.
            return (objType == ObjectType.Obst_Slepyhead);
        }

        public static bool IsObst_Troll(this ObjectType objType)
        {
            return (objType == ObjectType.Obst_Troll);
        }
#endregion

#region BuildingLevels
        /// <summary>
        /// Returns the ObjectType one level above type, or Obj_None when there is no higher level
        /// or the type is not upgradable.
        /// </summary>
        public static ObjectType GetUpgradeType(ObjectType type)
        {
            // Every farm variant, including Obj_Farm01 itself, returns Obj_Farm01. This check runs
            // first, so farms never reach the name parsing below.
            if (IsFarm(type))
            {
                return ObjectType.Obj_Farm01;
            }

            // Only the four house kinds and the production buildings continue past this point.
            // Anything else, such as an obstacle or a resource, has no upgrade.
            if ((!IsHouse(type)) && (!IsFiremanHouse(type)) && (!IsWizardHouse(type)) && (!IsProductionBuilding(type))  && (!IsHumoristHouse(type)))
            {
                return ObjectType.Obj_None;
            }

            // The level is held in the last two characters of the enum name. Example:
            // Obj_Sawmill02 splits into the prefix "Obj_Sawmill" and the digits "02".
            string objType = type.ToString();
            string levelDigits = objType.Substring(objType.Length - 2, 2);
            string typeNamePrefix = objType.Substring(0, objType.Length - 2);

            int parsedVal = 0;
            // If the name does not end in two digits, the type is treated as having no upgrade
            // rather than throwing an error.
            if (!int.TryParse(levelDigits, out parsedVal))
            {
                return ObjectType.Obj_None;
            }

            // Starts as Obj_None and changes only if the next name exists. This is what marks the
            // top level.
            ObjectType nType = ObjectType.Obj_None;

            // Increments the level and pads it back to two digits: "02" becomes 3 and then "03",
            // giving "Obj_Sawmill03". At the top level, Obj_Sawmill03 builds "Obj_Sawmill04"; if
            // ObjectType has no such member, the result stays Obj_None.
            parsedVal++;
            string newEnumStr = (typeNamePrefix + parsedVal.ToString("D2"));
            // IsDefined with a string checks exact, case-sensitive member names, so the Parse that
            // follows cannot fail on an unknown name.
            if (Enum.IsDefined(typeof(ObjectType), newEnumStr))
                nType = (ObjectType)Enum.Parse(typeof(ObjectType), newEnumStr);

            return nType;
        }


        /// <summary>
        /// Returns the number unchanged, so every stored value passes through as it is.
        /// </summary>
        public static int UpdateObjType(int oldObjType)
        {
            return oldObjType;
        }

#endregion

#region DayQuestsHelpers

        /// <summary>
        /// Returns a text key for objType. The result is string.Empty for the building place and
        /// for unlisted values; for the epic members it is whatever GetEpicInfoName returns, which
        /// can be null. Callers therefore need to handle both empty and null.
        /// </summary>
        public static string ObjectTypeToInfoName(ObjectType objType)
        {
            switch (objType)
            {
                // Listed explicitly, but it gives the same empty result as the default case.
                case ObjectType.Obj_BuildingPlace:
                    {
                        return string.Empty;
                    }
                case ObjectType.Obj_Hall:
                    {
                        return "game_hnt_market";
                    }
                // Building keys follow a per-kind number plus an upgrade number that matches the
                // enum suffix. For example, Obj_House02 maps to build01 with upgrade02.
                case ObjectType.Obj_House01:
                    {
                        return "game_hnt_build01_upgrade01";
                    }
                case ObjectType.Obj_House02:
                    {
                        return "game_hnt_build01_upgrade02";
                    }
                case ObjectType.Obj_House03:
                    {
                        return "game_hnt_build01_upgrade03";
                    }
                case ObjectType.Obj_WizardHouse01:
                    {
                        return "game_hnt_build02_upgrade01";
                    }
                case ObjectType.Obj_WizardHouse02:
                    {
                        return "game_hnt_build02_upgrade02";
                    }
                case ObjectType.Obj_WizardHouse03:
                    {
                        return "game_hnt_build02_upgrade03";
                    }
                case ObjectType.Obj_FiremanHouse01:
                    {
                        return "game_hnt_build03_upgrade01";
                    }
                case ObjectType.Obj_FiremanHouse02:
                    {
                        return "game_hnt_build03_upgrade02";
                    }
                case ObjectType.Obj_FiremanHouse03:
                    {
                        return "game_hnt_build03_upgrade03";
                    }
                    case ObjectType.Obj_HumoristHouse01:
                    {
                        return "game_gnt_build09_upgrade01";
                    }
                    case ObjectType.Obj_HumoristHouse02:
                    {
                        return "game_gnt_build09_upgrade02";
                    }
                    case ObjectType.Obj_HumoristHouse03:
                    {
                        return "game_gnt_build09_upgrade03";
                    }
                case ObjectType.Obj_Mill01:
                    {
                        return "game_hnt_build04_upgrade01";
                    }
                case ObjectType.Obj_Mill02:
                    {
                        return "game_hnt_build04_upgrade02";
                    }
                case ObjectType.Obj_Mill03:
                    {
                        return "game_hnt_build04_upgrade03";
                    }
                case ObjectType.Obj_Sawmill01:
                    {
                        return "game_hnt_build05_upgrade01";
                    }
                case ObjectType.Obj_Sawmill02:
                    {
                        return "game_hnt_build05_upgrade02";
                    }
                case ObjectType.Obj_Sawmill03:
                    {
                        return "game_hnt_build05_upgrade03";
                    }
                case ObjectType.Obj_Quarry01:
                    {
                        return "game_hnt_build06_upgrade01";
                    }
                case ObjectType.Obj_Quarry02:
                    {
                        return "game_hnt_build06_upgrade02";
                    }
                case ObjectType.Obj_Quarry03:
                    {
                        return "game_hnt_build06_upgrade03";
                    }
                case ObjectType.Obj_Mine01:
                    {
                        return "game_hnt_build07_upgrade01";
                    }
                case ObjectType.Obj_Mine02:
                    {
                        return "game_hnt_build07_upgrade02";
                    }
                case ObjectType.Obj_Mine03:
                    {
                        return "game_hnt_build07_upgrade03";
                    }
                // Farms follow a different key pattern. Obj_Farm01 gets the area key, while
                // Obj_Farm02 to Obj_Farm04 get version01 to version03, one lower than their own
                // suffix.
                case ObjectType.Obj_Farm01:
                    {
                        return "game_hnt_build_area08";
                    }
                case ObjectType.Obj_Farm02:
                    {
                        return "game_hnt_build08_version01";
                    }
                case ObjectType.Obj_Farm03:
                    {
                        return "game_hnt_build08_version02";
                    }
                case ObjectType.Obj_Farm04:
                    {
                        return "game_hnt_build08_version03";
                    }
                case ObjectType.Obj_DeadTree:
                    {
                        return "game_hnt_goal_object01";
                    }
                case ObjectType.Obj_GardenTree:
                    {
                        return "game_hnt_goal_object02";
                    }
                case ObjectType.Obj_Stoneheadge:
                    {
                        return "game_hnt_goal_object03";
                    }
                case ObjectType.Obj_WaterColumn:
                    {
                        return "game_hnt_goal_object04";
                    }
                case ObjectType.Obj_MagicTree:
                    {
                        return "game_hnt_goal_object05";
                    }
                case ObjectType.Obj_Behives:
                    {
                        return "game_hnt_goal_object06";
                    }
                case ObjectType.Obj_FishNet:
                    {
                        return "game_hnt_goal_object07";
                    }
                case ObjectType.Obj_Tower:
                    {
                        return "game_hnt_goal_object08";
                    }
                case ObjectType.Obj_Wharf:
                    {
                        return "game_hnt_goal_object11";
                    }
                case ObjectType.Obj_Portal:
                    {
                        return "game_hnt_portal";
                    }
                case ObjectType.Obj_Altar:
                    {
                        return "game_hnt_altar";
                    }
                case ObjectType.Obst_Waterlily:
                    {
                        return "game_hnt_obstacle07";
                    }
                case ObjectType.Obst_Kraken:
                    {
                        return "game_hnt_obstacle06";
                    }
                case ObjectType.Obst_Bees:
                    {
                        return "game_hnt_obstacle05";
                    }
                // Stone, wood, swamp and pit obstacles carry upgrade-numbered keys like the
                // buildings. Bridges further down use plain obstacle numbers instead.
                case ObjectType.Obst_Stone01:
                    {
                        return "game_hnt_resourceobstacle01_upgrade01";
                    }
                case ObjectType.Obst_Stone02:
                    {
                        return "game_hnt_resourceobstacle01_upgrade02";
                    }
                case ObjectType.Obst_Stone03:
                    {
                        return "game_hnt_resourceobstacle01_upgrade03";
                    }
                case ObjectType.Obst_Wood01:
                    {
                        return "game_hnt_resourceobstacle02_upgrade01";
                    }
                case ObjectType.Obst_Wood02:
                    {
                        return "game_hnt_resourceobstacle02_upgrade02";
                    }
                case ObjectType.Obst_Wood03:
                    {
                        return "game_hnt_resourceobstacle02_upgrade03";
                    }
                case ObjectType.Obst_Swamp01:
                    {
                        return "game_hnt_obstacle01_upgrade01";
                    }
                case ObjectType.Obst_Swamp02:
                    {
                        return "game_hnt_obstacle01_upgrade02";
                    }
                case ObjectType.Obst_Swamp03:
                    {
                        return "game_hnt_obstacle01_upgrade03";
                    }
                case ObjectType.Obst_Pit01:
                    {
                        return "game_hnt_obstacle02_upgrade01";
                    }
                case ObjectType.Obst_Pit02:
                    {
                        return "game_hnt_obstacle02_upgrade02";
                    }
                case ObjectType.Obst_Pit03:
                    {
                        return "game_hnt_obstacle02_upgrade03";
                    }
                case ObjectType.Obst_Bridge01:
                    {
                        return "game_hnt_obstacle01";
                    }
                case ObjectType.Obst_Bridge02:
                    {
                        return "game_hnt_obstacle02";
                    }
                case ObjectType.Obst_Bridge03:
                    {
                        return "game_hnt_obstacle03";
                    }
                case ObjectType.Obst_Bridge04:
                    {
                        return "game_hnt_obstacle04";
                    }
                // Resource keys are numbered in the same order as IsFood, IsWood, IsStone and
                // IsGem.
                case ObjectType.Res_Food:
                    {
                        return "game_hnt_resources01";
                    }
                case ObjectType.Res_Wood:
                    {
                        return "game_hnt_resources02";
                    }
                case ObjectType.Res_Stone:
                    {
                        return "game_hnt_resources03";
                    }
                case ObjectType.Res_Gem:
                    {
                        return "game_hnt_resources04";
                    }
                case ObjectType.Obj_Statue:
                    {
                        return "game_hnt_goal_object12";
                    }
                case ObjectType.Obj_Cableway:
                    {
                        return "game_hnt_monorail";
                    }
                case ObjectType.Obst_Troll:
                    {
                        return "game_hnt_obstacle08";
                    }
                case ObjectType.Obst_Slepyhead:
                    {
                        return "game_hnt_obstacle09";
                    }
                    case ObjectType.Obj_Castle:
                {
                    return "game_hnt_goal_object10";
                }
                // The epic members from here on have no fixed key in this method; their text comes
                // from the EpicBuildingsController data and its current level at the time of the
                // call. Epic values that are not listed, such as Obst_Aircraft or Obst_Gong, fall
                // to the default case and get string.Empty.
                case ObjectType.Res_Crown:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Res_Key:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Hospital:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obj_ConcertHall:
                 {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Beacon:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Glider:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Greatwall:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Helicopter:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Iceboulder:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Redchest:
                {
                    return GetEpicInfoName(objType);
                }
                case ObjectType.Obst_Shelter:
                {
                    return GetEpicInfoName(objType);
                }
                    case ObjectType.Obst_Treehouse:
                {
                    return GetEpicInfoName(objType);
                }
                    case ObjectType.Obst_Fiord:
                    {
                        return GetEpicInfoName(objType);
                    }

                // The default case returns string.Empty, not null, so only the epic cases above
                // can produce null.
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Scans the controller's epic building list for the first entry whose ObjectType equals
        /// objectType and returns that entry's text for the controller's current level. If no entry
        /// matches, it returns null rather than string.Empty.
        /// </summary>
        private static string GetEpicInfoName(ObjectType objectType)
        {

            // Reads the shared singleton on every call. Instance must exist before any epic key is
            // requested; otherwise this line dereferences null.
            EpicBuildingList epicBuildingList = EpicBuildingsController.Instance.EpicBuildingList;

            foreach (EpicBuildingCopy epicBuildingCopy in epicBuildingList.EpicBuildings)
            {

                // Entries for other types are skipped. Only the first matching entry is used, so
                // any later entry with the same ObjectType is never read.
                if (epicBuildingCopy.ObjectType != objectType)
                {
                    continue;
                }


                // GetCurrentLevel is evaluated only when a match is found, so the returned text
                // follows whatever level the controller reports at that moment.
                return epicBuildingCopy.LocalizedText[EpicBuildingsController.Instance.GetCurrentLevel()];
            }

            // This null passes straight through ObjectTypeToInfoName to its caller.
            return null;

        }

        /// <summary>
        /// Casts the int without a range check. An int that names no TaskType reaches the default
        /// case and yields string.Empty.
        /// </summary>
        public static string TaskToString(int task)
        {
            return TaskToString((TaskType)task);
        }

        /// <summary>
        /// Maps each task to one key. The keys are not in enum order; for example,
        /// drive_away_kraken returns goal58 while its neighbours return goal46 and goal47.
        /// </summary>
        public static string TaskToString(TaskType task)
        {
            switch (task)
            {
                case TaskType.gather_food:
                    {
                        return "goal_txt_goal01";
                    }
                case TaskType.gather_wood:
                    {
                        return "goal_txt_goal02";
                    }
                case TaskType.gather_stone:
                    {
                        return "goal_txt_goal03";
                    }
                case TaskType.gather_gem:
                    {
                        return "goal_txt_goal04";
                    }
                case TaskType.build_worker_house01:
                    {
                        return "goal_txt_goal05";
                    }
                case TaskType.build_worker_house02:
                    {
                        return "goal_txt_goal06";
                    }
                case TaskType.build_worker_house03:
                    {
                        return "goal_txt_goal07";
                    }
                case TaskType.build_wizard_house01:
                    {
                        return "goal_txt_goal08";
                    }
                case TaskType.build_wizard_house02:
                    {
                        return "goal_txt_goal09";
                    }
                case TaskType.build_wizard_house03:
                    {
                        return "goal_txt_goal10";
                    }
                case TaskType.build_fireman_house01:
                    {
                        return "goal_txt_goal11";
                    }
                case TaskType.build_fireman_house02:
                    {
                        return "goal_txt_goal12";
                    }
                case TaskType.build_fireman_house03:
                    {
                        return "goal_txt_goal13";
                    }
                case TaskType.build_mill01:
                    {
                        return "goal_txt_goal14";
                    }
                case TaskType.build_mill02:
                    {
                        return "goal_txt_goal15";
                    }
                case TaskType.build_mill03:
                    {
                        return "goal_txt_goal16";
                    }
                case TaskType.build_sawmill01:
                    {
                        return "goal_txt_goal17";
                    }
                case TaskType.build_sawmill02:
                    {
                        return "goal_txt_goal18";
                    }
                case TaskType.build_sawmill03:
                    {
                        return "goal_txt_goal19";
                    }
                case TaskType.build_quarry01:
                    {
                        return "goal_txt_goal20";
                    }
                case TaskType.build_quarry02:
                    {
                        return "goal_txt_goal21";
                    }
                case TaskType.build_quarry03:
                    {
                        return "goal_txt_goal22";
                    }
                case TaskType.build_mine01:
                    {
                        return "goal_txt_goal23";
                    }
                case TaskType.build_mine02:
                    {
                        return "goal_txt_goal24";
                    }
                case TaskType.build_mine03:
                    {
                        return "goal_txt_goal25";
                    }
                case TaskType.remove_stone:
                    {
                        return "goal_txt_goal26";
                    }
                case TaskType.remove_wood:
                    {
                        return "goal_txt_goal27";
                    }
                case TaskType.remove_swamp:
                    {
                        return "goal_txt_goal28";
                    }
                case TaskType.remove_pit:
                    {
                        return "goal_txt_goal29";
                    }
                case TaskType.build_bridge:
                    {
                        return "goal_txt_goal30";
                    }
                case TaskType.move_big_stone:
                    {
                        return "goal_txt_goal31";
                    }
                case TaskType.take_seed:
                    {
                        return "goal_txt_goal32";
                    }
                case TaskType.restore_beehive:
                    {
                        return "goal_txt_goal33";
                    }
                case TaskType.enable_portal:
                    {
                        return "goal_txt_goal34";
                    }
                case TaskType.restore_wharf:
                    {
                        return "goal_txt_goal35";
                    }
                case TaskType.feed_fire:
                    {
                        return "goal_txt_goal36";
                    }
                case TaskType.plant_tree:
                    {
                        return "goal_txt_goal37";
                    }
                case TaskType.plant_tree01:
                    {
                        return "goal_txt_goal38";
                    }
                case TaskType.plant_tree02:
                    {
                        return "goal_txt_goal39";
                    }
                case TaskType.plant_tree03:
                    {
                        return "goal_txt_goal40";
                    }
                case TaskType.plant_tree04:
                    {
                        return "goal_txt_goal41";
                    }
                case TaskType.plant_tree05:
                    {
                        return "goal_txt_goal42";
                    }
                case TaskType.plant_tree06:
                    {
                        return "goal_txt_goal43";
                    }
                case TaskType.plant_tree07:
                    {
                        return "goal_txt_goal44";
                    }
                case TaskType.restore_tree:
                    {
                        return "goal_txt_goal45";
                    }
                case TaskType.plant_waterlily:
                    {
                        return "goal_txt_goal46";
                    }
                case TaskType.drive_away_kraken:
                    {
                        return "goal_txt_goal58";
                    }
                case TaskType.build_megalith:
                    {
                        return "goal_txt_goal47";
                    }
                case TaskType.restore_farm:
                    {
                        return "goal_txt_goal48";
                    }
                case TaskType.burn_signal_fire:
                    {
                        return "goal_txt_goal49";
                    }
                case TaskType.restore_net:
                    {
                        return "goal_txt_goal51";
                    }
                case TaskType.restore_lotus:
                    {
                        return "goal_txt_goal52";
                    }
                case TaskType.restore_altar:
                    {
                        return "goal_txt_goal53";
                    }
                case TaskType.plant_big_tree:
                    {
                        return "goal_txt_goal54";
                    }
                case TaskType.restore_well:
                    {
                        return "goal_txt_goal55";
                    }
                case TaskType.set_table:
                    {
                        return "goal_txt_goal56";
                    }
                case TaskType.turn_on_scene:
                    {
                        return "goal_txt_goal57";
                    }

                // The statue and cableway keys are goal60 and goal61, while remove_troll below
                // uses goal59.
                case TaskType.build_statue:
                    {
                        return "goal_txt_goal60";
                    }
                case TaskType.build_cableway:
                    {
                        return "goal_txt_goal61";
                    }
                case TaskType.remove_troll:
                    {
                        return "goal_txt_goal59";
                    }
                case TaskType.restore_castle:
                    {
                        return "goal_txt_goal57";
                    }
                case TaskType.build_humorist_house01:
                    {
                        return "goal_txt_goal62";
                    }
                case TaskType.build_humorist_house02:
                    {
                        return "goal_txt_goal63";
                    }
                case TaskType.build_humorist_house03:
                    {
                        return "goal_txt_goal64";
                    }
                case TaskType.gather_key:
                    {
                        return "goal_txt_goal65";
                    }
                case TaskType.gather_crown:
                    {
                        return "goal_txt_goal66";
                    }
                case TaskType.gather_aircraft:
                {
                    return "goal_txt_goal67";
                }
                case TaskType.gather_beacon:
                {
                    return "goal_txt_goal68";
                }
                case TaskType.gather_bigwood:
                {
                    return "goal_txt_goal69";
                }
                case TaskType.gather_glider:
                {
                    return "goal_txt_goal70";
                }
                case TaskType.gather_gong:
                {
                    return "goal_txt_goal71";
                }
                case TaskType.gather_greatwall:
                {
                    return "goal_txt_goal72";
                }
                case TaskType.gather_helicopter:
                {
                    return "goal_txt_goal73";
                }
                case TaskType.gather_hermitage:
                {
                    return "goal_txt_goal74";
                }
                case TaskType.gather_hospital:
                {
                    return "goal_txt_goal75";
                }
                case TaskType.gather_hourglass:
                {
                    return "goal_txt_goal76";
                }
                case TaskType.gather_iceboulder:
                {
                    return "goal_txt_goal77";
                }
                case TaskType.gather_martialarts:
                {
                    return "goal_txt_goal78";
                }
                case TaskType.gather_offroad:
                {
                    return "goal_txt_goal79";
                }
                case TaskType.gather_pandastatue:
                {
                    return "goal_txt_goal80";
                }
                case TaskType.gather_redchest:
                {
                    return "goal_txt_goal81";
                }
                case TaskType.gather_shelter:
                {
                    return "goal_txt_goal82";
                }
                case TaskType.gather_support:
                {
                    return "goal_txt_goal83";
                }
                    // Fiord and treehouse map to goal87 and goal88, and concert hall maps to
                    // goal86, so the numbering here does not follow the case order.
                    case TaskType.gather_fiord:
                {
                    return "goal_txt_goal87";
                }
                    case TaskType.gather_treehouse:
                {
                    return "goal_txt_goal88";
                }
                    case TaskType.gather_concerthall:
                    {
                        return "goal_txt_goal86";
                    }
                    case TaskType.drive_away_mammoth:
                    {
                        return "goal_txt_goal84";
                    }
                    case TaskType.drive_away_dinosaur:
                    {
                        return "goal_txt_goal85";
                    }

                // Tasks without a case here return string.Empty.
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Casts the int to AchievementType. A number with no listed case leaves both outputs
        /// empty.
        /// </summary>
        public static void GetTrophieStrings(int type, out string title, out string body)
        {
            GetTrophieStrings((AchievementType)type, out title, out body);
        }

        public static void GetTrophieStrings(AchievementType type, out string title, out string body)
        {

            // Both outputs are assigned before the switch because it has no default case. An
            // unlisted achievement therefore returns with both values empty, and C# requires out
            // parameters to be assigned on every path.
            title = string.Empty;
            body = string.Empty;

            switch (type)
            {
                // Each case assigns a pair of keys that share one stem, ending in _name for the
                // title and _description for the body.
                case AchievementType.Sinker:
                    {
                        title = "achievements_txt_goal01_name";
                        body = "achievements_txt_goal01_description";
                        break;
                    }
                case AchievementType.Gardener:
                    {
                        title = "achievements_txt_goal02_name";
                        body = "achievements_txt_goal02_description";
                        break;
                    }
                case AchievementType.Builder:
                    {
                        title = "achievements_txt_goal03_name";
                        body = "achievements_txt_goal03_description";
                        break;
                    }
                case AchievementType.NatureUnity:
                    {
                        title = "achievements_txt_goal04_name";
                        body = "achievements_txt_goal04_description";
                        break;
                    }
                case AchievementType.FirstSeed:
                    {
                        title = "achievements_txt_mission01_name";
                        body = "achievements_txt_mission01_description";
                        break;
                    }
                case AchievementType.SecondSeed:
                    {
                        title = "achievements_txt_mission02_name";
                        body = "achievements_txt_mission02_description";
                        break;
                    }
                case AchievementType.MusicLover:
                    {
                        title = "achievements_txt_goal05_name";
                        body = "achievements_txt_goal05_description";
                        break;
                    }
                case AchievementType.Pupil:
                    {
                        title = "achievements_txt_bonus01_name";
                        body = "achievements_txt_bonus01_description";
                        break;
                    }
                case AchievementType.TimeMasters:
                    {
                        title = "achievements_txt_bonus02_name";
                        body = "achievements_txt_bonus02_description";
                        break;
                    }
                case AchievementType.Architect:
                    {
                        title = "achievements_txt_goal06_name";
                        body = "achievements_txt_goal06_description";
                        break;
                    }
                case AchievementType.Lifeguard:
                    {
                        title = "achievements_txt_goal07_name";
                        body = "achievements_txt_goal07_description";
                        break;
                    }
                case AchievementType.Wizard:
                    {
                        title = "achievements_txt_goal08_name";
                        body = "achievements_txt_goal08_description";
                        break;
                    }
                case AchievementType.Boatman:
                    {
                        title = "achievements_txt_bonus03_name";
                        body = "achievements_txt_bonus03_description";
                        break;
                    }
                case AchievementType.FathersDaughter:
                    {
                        title = "achievements_txt_finishgame_name";
                        body = "achievements_txt_finishgame_description";
                        break;
                    }
                // The three Expert levels use stars01 to stars03 in the same order as their enum
                // suffixes.
                case AchievementType.Expert01:
                    {
                        title = "achievements_txt_stars01_name";
                        body = "achievements_txt_stars01_description";
                        break;
                    }
                case AchievementType.Expert02:
                    {
                        title = "achievements_txt_stars02_name";
                        body = "achievements_txt_stars02_description";
                        break;
                    }
                case AchievementType.Expert03:
                    {
                        title = "achievements_txt_stars03_name";
                        body = "achievements_txt_stars03_description";
                        break;
                    }
                case AchievementType.AllTrophies:
                    {
                        title = "achievements_txt_alltrophies_name";
                        body = "achievements_txt_alltrophies_description";
                        break;
                    }
                case AchievementType.Fearless:
                    {
                        title = "achievements_txt_fearless_name";
                        body = "achievements_txt_fearless_description";
                        break;
                    }
                case AchievementType.Hunter:
                    {
                        title = "achievements_txt_hunter_name";
                        body = "achievements_txt_hunter_description";
                        break;
                    }
            }
        }
#endregion
	 }
}
