/*
 * Loads per-action costs, rewards and durations from a tab-separated config in StreamingAssets,
 * and answers lookups for them by object type and action. Start reads the text and ConfigParser
 * splits it into cost rows and give rows. LoadCosts and LoadGives then turn each row's name into
 * an Act_Type_Raw key and fill three dictionaries. Each public getter turns an ObjectType and
 * ActionType into such a key, mostly through getRawActType, which assembles the member name as a
 * string, and then reads a dictionary. The dictionaries are created only inside Start, so the
 * getters depend on loading having finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager>
	{
		/// <summary>
		/// Keys for every configured action. Each member name must match a row name in the config,
		/// because LoadCosts and LoadGives parse those names. It must also match a string
		/// getRawActType can build. ACT_NONE is what getRawActType returns when the built name is
		/// not a member.
		/// </summary>
		enum Act_Type_Raw
		{
			ACT_NONE = 0,
			act_gather_food,
			act_gather_wood,
			act_gather_stone,
			act_gather_key,
			act_gather_crown,
			act_gather_gem,
			
			act_remove_aircraft,
			act_remove_beacon,
			act_remove_bigwood,
			act_remove_glider,
			act_remove_gong,
			act_remove_greatwall,
			act_remove_helicopter,
			act_remove_hermitage,
			act_remove_hospital,
			act_remove_hourglass,
			act_remove_iceboulder,
			act_remove_martialarts,
			act_remove_offroad,
			act_remove_pandastatue,
			act_remove_redchest,
			act_remove_support,
			act_remove_fiord,
			act_remove_treehouse,
			act_remove_shelter,
			act_remove_stone01,
			act_remove_stone02,
			act_remove_stone03,
			act_remove_wood01,
			act_remove_wood02,
			act_remove_wood03,
			act_remove_swamp01,
			act_remove_swamp02,
			act_remove_swamp03,
			act_remove_pit01,
			act_remove_pit02,
			act_remove_pit03,
			act_remove_bridge01,
			act_remove_bridge02,
			act_remove_bridge03,

			act_build_worker_house01,
			act_build_worker_house02,
			act_build_worker_house03,

			act_build_wizard_house01,
			act_build_wizard_house02,
			act_build_wizard_house03,

			act_build_fireman_house01,
			act_build_fireman_house02,
			act_build_fireman_house03,

			act_build_mill01,
			act_build_mill02,
			act_build_mill03,

			act_build_sawmill01,
			act_build_sawmill02,
			act_build_sawmill03,

			act_build_quarry01,
			act_build_quarry02,
			act_build_quarry03,

			act_build_mine01,
			act_build_mine02,
			act_build_mine03,

			act_plant_tree,
			act_restore_beehive,
			act_enable_portal,
			act_restore_wharf,
			act_feed_fire,
			act_restore_tree,
			act_plant_waterlily,
			act_build_megalith,
			act_build_farm,
            act_restore_signal_tower,
            act_burn_signal_fire,
            act_restore_lotus,
            act_restore_altar,
            act_plant_big_tree,
            act_restore_well,
            act_water_seedbed,
            act_extinguish_building,
            act_kill_monster01,
            act_kill_monster02,
            act_kill_monster03,
            act_open_big_lotus,
            act_restore_big_tree,

            act_production_food01,
            act_production_food02,
            act_production_food03,

            act_production_wood01,
            act_production_wood02,
            act_production_wood03,

            act_production_stone01,
            act_production_stone02,
            act_production_stone03,

            act_production_gem01,
            act_production_gem02,
            act_production_gem03,

            act_production_altar,

            act_production_farm01,
            act_production_farm02,
            act_production_farm03,
            act_production_farm04,

            act_stun_delay,

            act_remove_bridge04,
            act_restore_fishnet,
            act_set_table,
            act_turn_on_scene,
            act_kill_kraken,
            act_restore_statue,
            act_kill_monster04,
            act_restore_cableway,
            act_speedup_production,
            act_build_humorist_house01,
            act_build_humorist_house02,
            act_build_humorist_house03,

            act_remove_castle,
            act_remove_fern01,
            act_demolish_gremlin,
            act_remove_concert_hall,
            act_remove_tower,
            act_remove_rocket,
        }

        /// <summary>
        /// Cost per action, filled by LoadCosts from the cost rows.
        /// </summary>
        Dictionary<Act_Type_Raw, ResourcesAmount> acts_costs;
		/// <summary>
		/// Reward per action, filled by LoadGives from the give rows.
		/// </summary>
		Dictionary<Act_Type_Raw, ResourcesAmount> acts_gives;
		/// <summary>
		/// Duration per action, taken only from the cost rows' time column; the give rows put no
		/// times here.
		/// </summary>
		Dictionary<Act_Type_Raw, int> acts_time;

		/// <summary>
		/// Relative to Application.streamingAssetsPath; Start joins the two with Path.Combine.
		/// </summary>
		const string configPath = "Config/config.tsv";

		/// <summary>
		/// Runs as a Unity coroutine so the mobile branch can yield on the WWW request before
		/// parsing.
		/// </summary>
		IEnumerator Start ()
		{
            // Starting value kept when the desktop branch finds no file; costs and gives stay null
            // in that case.
            ConfigData data = new ConfigData();
            data.costs = null;
            data.gives = null;
            var filepath = System.IO.Path.Combine(Application.streamingAssetsPath, configPath);
            // On Android and iOS the StreamingAssets path is read as a URL through WWW rather than
            // with System.IO.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		    {
                if (filepath.Contains("://") == false)
                {
                    filepath = "file://" + filepath;
                }
                WWW www = new WWW(filepath);
			    yield return www;
                data = ConfigParser.GetConfigData(www.text);
            }
		    else if(System.IO.File.Exists(filepath))
            {
                data = ConfigParser.GetConfigData(System.IO.File.ReadAllText(filepath));
            }
            // Costs load first, and LoadCosts also fills acts_time.
            LoadCosts(data.costs);
            LoadGives(data.gives);
		}

		/// <summary>
		/// Recreates acts_costs and acts_time from the cost rows. The first pass parses each row's
		/// name into Act_Type_Raw and writes the number back into the row's type field, which
		/// InitDictionary then reads, so this pass must come first. A name that is not an enum
		/// member makes Enum.Parse throw. A repeated name makes Dictionary.Add throw, so each
		/// action may appear only once.
		/// </summary>
		void LoadCosts(ODActionResourcesData data)
		{
			acts_costs = new Dictionary<Act_Type_Raw, ResourcesAmount> ();
			acts_time = new Dictionary<Act_Type_Raw, int> ();
			data.actions_resources.ForEach (a => {
				a.type = (int)System.Enum.Parse(typeof(Act_Type_Raw), a.name);
                acts_time.Add((Act_Type_Raw)a.type, a.time);
			});
            // Relies on type having been set on every row by the pass above.
            InitDictionary(acts_costs, data);
		}

		/// <summary>
		/// Same parsing pass as LoadCosts, but for the give rows. It stores no times, so acts_time
		/// reflects only the cost rows.
		/// </summary>
		void LoadGives(ODActionResourcesData data)
		{
			acts_gives = new Dictionary<Act_Type_Raw, ResourcesAmount> ();
			data.actions_resources.ForEach (a => {
				a.type = (int)System.Enum.Parse(typeof(Act_Type_Raw), a.name);
            });
            InitDictionary(acts_gives, data);
		}

		/// <summary>
		/// Clears dict and adds one ResourcesAmount per row, copying the four goods and the four
		/// worker kinds. Rows must already have type set, and two rows with the same type make Add
		/// throw.
		/// </summary>
		void InitDictionary (Dictionary<Act_Type_Raw, ResourcesAmount> dict, ODActionResourcesData data)
		{
            dict.Clear();
            foreach (var a in data.actions_resources)
            {
				ResourcesAmount res_a = new ResourcesAmount ();
				res_a.food = a.food;
				res_a.wood = a.wood;
				res_a.stone = a.stone;
				res_a.gem = a.gem;
				res_a.worker = a.worker;
				res_a.fireman = a.fireman;
				res_a.wizard = a.wizard;
                res_a.humorist = a.humorist;
                // The key is the int written into type by the caller's parsing pass, cast back to
                // the enum.
                dict.Add((Act_Type_Raw)a.type, res_a);
			}
		}

		/// <summary>
		/// Builds the name of an Act_Type_Raw member as a string from the object's category and the
		/// action, then parses it. Most families append the last two characters of the ObjectType
		/// name as the level. For example, a worker house whose enum name ends in 02, under
		/// Act_Obj_Build, gives act_build_worker_house02. One-off objects overwrite the whole
		/// string with a fixed name instead. Any string that is not a member name, including one no
		/// branch completed, yields ACT_NONE.
		/// </summary>
		Act_Type_Raw getRawActType(ObjectType obj, ActionType act)
		{
			string s_type = "act_";
			// Build and upgrade share one naming scheme; only garden trees get a different key for
			// upgrade.
			if(act == ActionType.Act_Obj_Build || act == ActionType.Act_Obj_Upgrade)
			{
				s_type += "build_";
				if(GameConsts.IsHouse(obj))
				{
					s_type += "worker_house";
				}
				else if(GameConsts.IsFiremanHouse(obj))
				{
					s_type += "fireman_house";
				}
				else if(GameConsts.IsWizardHouse(obj))
				{
					s_type += "wizard_house";
				}
                else if (GameConsts.IsHumoristHouse(obj))
                {
                    s_type += "humorist_house";
                }
				else if(GameConsts.IsMill(obj))
				{
					s_type += "mill";
				}
				else if(GameConsts.IsMine(obj))
				{
					s_type += "mine";
				}
				else if(GameConsts.IsQuarry(obj))
				{
					s_type += "quarry";
				}
				else if(GameConsts.IsSawmill(obj))
				{
					s_type += "sawmill";
				}
				else if(GameConsts.IsFarm(obj))
				{
					s_type += "farm";
				}
				else if(GameConsts.IsDeadTree(obj))
				{
                    // Fixed-name objects replace the accumulated act_build_ prefix entirely, so
                    // they must be excluded from the level suffix below.
                    s_type = "act_restore_tree";
                }
                else if (GameConsts.IsGardenTree(obj))
                {
                    if(act == ActionType.Act_Obj_Build)
                    {
                        s_type = "act_plant_tree";
                    }
                    else if(act == ActionType.Act_Obj_Upgrade)
                    {
                        s_type = "act_water_seedbed";
                    }
				}
				else if(GameConsts.IsStoneheadge(obj))
				{
					s_type = "act_build_megalith";
				}
				else if(GameConsts.IsMagicTree(obj))
				{
					s_type = "act_restore_big_tree";
				}
				else if(GameConsts.IsWaterColumn(obj))
				{
					s_type = "act_restore_well";
				}
				else if(GameConsts.IsBeeHives(obj))
				{
					s_type = "act_restore_beehive";
				}
				else if(GameConsts.IsFishNet(obj))
				{
					s_type = "act_restore_fishnet";
				}
				else if(GameConsts.IsTower(obj))
				{
					s_type = "act_restore_signal_tower";
				}
				else if(GameConsts.IsWharf(obj))
				{
					s_type = "act_restore_wharf";
				}
				else if(GameConsts.IsPortal(obj))
				{
					s_type = "act_enable_portal";
				}
				else if(GameConsts.IsAltar(obj))
				{
					s_type = "act_restore_altar";
				}
				else if(GameConsts.IsCableway(obj))
				{
					s_type = "act_restore_cableway";
				}
				else if(GameConsts.IsStatue(obj))
				{
					s_type = "act_restore_statue";
				}


                // Skips the two-character level suffix for the fixed-name objects above and for
                // farms, whose key act_build_farm has no level. This list must stay in step with
                // the fixed-name branches, or a suffix lands on a full name and the result falls
                // back to ACT_NONE. A castle matches no build branch, so its string stays
                // act_build_ and resolves to ACT_NONE.
                if (!GameConsts.IsFarm(obj) 
                    && !GameConsts.IsDeadTree(obj)
                    && !GameConsts.IsGardenTree(obj)
                    && !GameConsts.IsStoneheadge(obj)
                    && !GameConsts.IsMagicTree(obj)
                    && !GameConsts.IsWaterColumn(obj)
                    && !GameConsts.IsBeeHives(obj)
                    && !GameConsts.IsFishNet(obj)
                    && !GameConsts.IsTower(obj)
                    && !GameConsts.IsWharf(obj)
                    && !GameConsts.IsPortal(obj)
                    && !GameConsts.IsAltar(obj)
                    && !GameConsts.IsStatue(obj)
                    && !GameConsts.IsCableway(obj)
                    && !GameConsts.IsCastle(obj)
                    )
                {
                    string sobj = obj.ToString ();
					// Takes the level from the last two characters of the ObjectType name;
					// Substring throws if the name is shorter than two characters.
					s_type += sobj.Substring(sobj.Length - 2, 2);
				}

			}
			else if(act == ActionType.Act_Res_Product)
			{
				// Production keys carry a level suffix; for example, a farm whose name ends in 04
				// gives act_production_farm04. The altar is the one production key without a
				// level, so it returns directly and skips the suffix.
				s_type += "production_";
				if(GameConsts.IsMill(obj))
				{
					s_type += "food";
				}
				else if(GameConsts.IsSawmill(obj))
				{
					s_type += "wood";
				}
				else if(GameConsts.IsQuarry(obj))
				{
					s_type += "stone";
				}
				else if(GameConsts.IsMine(obj))
				{
					s_type += "gem";
				}
				else if(GameConsts.IsFarm(obj))
				{
					s_type += "farm";
				}
				else if(GameConsts.IsAltar(obj))
				{
					return Act_Type_Raw.act_production_altar;
				}
				string sobj = obj.ToString ();
				s_type += sobj.Substring (sobj.Length - 2, 2);
			}
			else if(act == ActionType.Act_Res_Take)
			{
				// Gather keys have no level suffix, so all objects of one resource kind share one
				// cost and one reward.
				s_type += "gather_";
				if(GameConsts.IsFood(obj))
				{
					s_type += "food";
				}
				else if(GameConsts.IsWood(obj))
				{
					s_type += "wood";
				}
				else if(GameConsts.IsStone(obj))
				{
					s_type += "stone";
				}
				else if(GameConsts.IsGem(obj))
				{
					s_type += "gem";
				}
				else if(GameConsts.IsKey(obj))
				{
					s_type += "key";
				}
				else if(GameConsts.IsCrown(obj))
				{
					s_type += "crown";
				}
			}
			else if (act == ActionType.Act_Obst_Remove) {

                // Epic builds are tested with independent ifs, so if an object passed more than
                // one check, the last match would win. Crown and key objects here map to the tower
                // and rocket removals. An epic build that matches none leaves act_ and resolves to
                // ACT_NONE.
                if (GameConsts.IsEpicBuild(obj))
                {
                    if (GameConsts.IsAircraft(obj))
                    {
                        s_type = "act_remove_aircraft";
                    }
                    if (GameConsts.IsBeacon(obj))
                    {
                        s_type = "act_remove_beacon";
                    }
                    if (GameConsts.IsBigwood(obj))
                    {
                        s_type = "act_remove_bigwood";
                    }
                    if (GameConsts.IsGlider(obj))
                    {
                        s_type = "act_remove_glider";
                    }
                    if (GameConsts.IsGong(obj))
                    {
                        s_type = "act_remove_gong";
                    }
                    if (GameConsts.IsGreatwall(obj))
                    {
                        s_type = "act_remove_greatwall";
                    }
                    if (GameConsts.IsHelicopter(obj))
                    {
                        s_type = "act_remove_helicopter";
                    }
                    if (GameConsts.IsHermitage(obj))
                    {
                        s_type = "act_remove_hermitage";
                    }
                    if (GameConsts.IsHospital(obj))
                    {
                        s_type = "act_remove_hospital";
                    }
                    if (GameConsts.IsConcertHall(obj))
                    {
                        s_type = "act_remove_concert_hall";
                    }
                    if (GameConsts.IsHourglass(obj))
                    {
                        s_type = "act_remove_hourglass";
                    }
                    if (GameConsts.IsIceboulder(obj))
                    {
                        s_type = "act_remove_iceboulder";
                    }
                    if (GameConsts.IsCastle(obj))
                    {
                        s_type = "act_remove_castle";
                    }
                    if (GameConsts.IsMartialarts(obj))
                    {
                        s_type = "act_remove_martialarts";
                    }
                    if (GameConsts.IsOffroad(obj))
                    {
                        s_type = "act_remove_offroad";
                    }
                    if (GameConsts.IsPandastatue(obj))
                    {
                        s_type = "act_remove_pandastatue";
                    }
                    if (GameConsts.IsRedchest(obj))
                    {
                        s_type = "act_remove_redchest";
                    }
                    if (GameConsts.IsSupport(obj))
                    {
                        s_type = "act_remove_support";
                    }
                    if (GameConsts.IsShelter(obj))
                    {
                        s_type = "act_remove_shelter";
                    }
                    if (GameConsts.IsFiord(obj))
                    {
                        s_type = "act_remove_fiord";
                    }
                    if (GameConsts.IsTreeHouse(obj))
                    {
                        s_type = "act_remove_treehouse";
                    }
                    if (GameConsts.IsCrown(obj))
                    {
                        s_type = "act_remove_tower";
                    }
                    if (GameConsts.IsKey(obj))
                    {
                        s_type = "act_remove_rocket";
                    }
                }
                else if (GameConsts.IsObst_Sleepyhead(obj))
                {
                    // Sleepyhead and troll obstacles map to fixed monster keys instead of remove
                    // names.
                    s_type = "act_kill_monster02";
                }
                else if (GameConsts.IsObst_Troll(obj))
                {
                    s_type = "act_kill_monster04";
                }
                else if (GameConsts.IsObst_Waterlily(obj))
                {
                    s_type += "plant_waterlily";
                }
				else
				{
                    // Ordinary obstacles get remove_, their kind and the two-character level. Only
                    // act_remove_fern01 exists for ferns, so other fern levels resolve to
                    // ACT_NONE.
                    s_type += "remove_";

					if (GameConsts.IsObst_Bridge (obj)) {
						s_type += "bridge";
					}
					else if (GameConsts.IsObst_Stone (obj)) {
						s_type += "stone";
					}
					else if (GameConsts.IsObst_Wood (obj)) {
						s_type += "wood";
					}
					else if (GameConsts.IsObst_Swamp (obj)) {
						s_type += "swamp";
					}
					else if (GameConsts.IsObst_Pit (obj)) {
						s_type += "pit";
					}
                    else if (GameConsts.IsObst_Fern(obj)) {
                        s_type += "fern";
                    }
					string sobj = obj.ToString ();
					s_type += sobj.Substring (sobj.Length - 2, 2);
				
					
				}
			}
            else if(act == ActionType.Act_Obj_Demolish)
            {
                s_type += "demolish_gremlin";
            }
            else if(act == ActionType.Act_Obj_SpeedUpProduction)
            {
                s_type += "speedup_production";
            }
            // Enum.IsDefined with a string checks member names case-sensitively, so Parse runs
            // only on an exact match and does not throw here.
            Act_Type_Raw output = Act_Type_Raw.ACT_NONE;

            if (System.Enum.IsDefined(typeof(Act_Type_Raw), s_type))
            {
                output = (Act_Type_Raw)System.Enum.Parse(typeof(Act_Type_Raw), s_type);
            }
			return output;
		}

		/// <summary>
		/// Returns a fresh ResourcesAmount holding the build cost, or one with nothing added when
		/// the key is ACT_NONE or has no cost row. The result is a new object, not the stored
		/// entry.
		/// </summary>
		public ResourcesAmount GetBuildingCost(ObjectType type)
		{
			ResourcesAmount res = new ResourcesAmount ();
			Act_Type_Raw raw_type = getRawActType(type, ActionType.Act_Obj_Build);
			if(acts_costs.ContainsKey(raw_type))
			{
				res.AddResources(acts_costs [raw_type]);
			}
			return res;
		}

		/// <summary>
		/// Resource objects are costed as gathering rather than removal, the same routing GetReward
		/// uses.
		/// </summary>
		public ResourcesAmount GetObstRemoveCost(ObjectType type)
		{
			ResourcesAmount res = new ResourcesAmount ();
			Act_Type_Raw raw_type = Act_Type_Raw.ACT_NONE;
			if(GameConsts.IsResource(type))
			{
				raw_type = getRawActType (type, ActionType.Act_Res_Take);
			}
			else
			{
				raw_type = getRawActType (type, ActionType.Act_Obst_Remove);
			}
			if(acts_costs.ContainsKey(raw_type))
			{
				res.AddResources(acts_costs [raw_type]);
			}
			return res;
		}

		/// <summary>
		/// Unlike GetActionTime, there is no ContainsKey check. A type with no production time row,
		/// including one that resolves to ACT_NONE, makes the indexer throw KeyNotFoundException.
		/// </summary>
		public int GetProductionTime(ObjectType type)
		{
			Act_Type_Raw raw_type = getRawActType(type, ActionType.Act_Res_Product);
			return acts_time [raw_type];
		}

		/// <summary>
		/// Returns the configured time as a float, or 0 when there is no row. For upgrades of
		/// production buildings and the house kinds, the type is first replaced by
		/// GameConsts.GetUpgradeType, so the time comes from the row named after that type's level.
		/// </summary>
		public float GetActionTime(ObjectType type, ActionType action)
		{
			if(action == ActionType.Act_Obj_Upgrade)
			{
				if(GameConsts.IsProductionBuilding(type) ||
					GameConsts.IsHouse(type) ||
					GameConsts.IsFiremanHouse(type) ||
					GameConsts.IsWizardHouse(type) || 
					GameConsts.IsHumoristHouse(type))
				{
					type = GameConsts.GetUpgradeType(type);
				}
			}
			Act_Type_Raw raw_type = getRawActType(type, action);
			if(acts_time.ContainsKey(raw_type))
			{
				return acts_time [raw_type];
			}
			return 0;
		}

        /// <summary>
        /// Copies the altar's production reward. For the four resource types it zeroes the other
        /// three goods, so only the chosen one is paid, and worker kinds stay as configured. Any
        /// other type gets the full altar reward. acts_gives is read without a ContainsKey check,
        /// so the config must have an act_production_altar give row.
        /// </summary>
        public ResourcesAmount GetAltarReward(ObjectType type)
        {
            ResourcesAmount result = new ResourcesAmount(acts_gives[Act_Type_Raw.act_production_altar]);
            switch (type)
            {
                case ObjectType.Res_Food:
                {
                    result.gem = 0;
                    result.wood = 0;
                    result.stone = 0;
                    break;
                }
                case ObjectType.Res_Gem:
                {
                    result.food = 0;
                    result.wood = 0;
                    result.stone = 0;
                    break;
                }
                case ObjectType.Res_Wood:
                {
                    result.food = 0;
                    result.gem = 0;
                    result.stone = 0;
                    break;
                }
                case ObjectType.Res_Stone:
                {
                    result.food = 0;
                    result.gem = 0;
                    result.wood = 0;
                    break;
                }
                default:
                    break;
            }
            return result;
        }



		/// <summary>
		/// Houses of each worker kind pay residents rather than configured goods: the count is 1,
		/// or 2 or 3 when the type's name contains that digit. Demolish gets the same numbers as
		/// build. Removing a resource counts as taking it and working counts as producing. Any
		/// other action returns a result with nothing added.
		/// </summary>
		public ResourcesAmount GetReward(ObjectType type, ActionType action)
		{
			ResourcesAmount res = new ResourcesAmount ();

			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Demolish) {
				if (GameConsts.IsHouse (type)) {
					res.worker = 1;
                    // Contains searches the whole name, and 2 is tested before 3, so a name
                    // containing both digits gives 2; a name ending in 03 with no 2 gives 3.
                    if (type.ToString().Contains("2"))
                    {
                        res.worker = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        res.worker = 3;
                    }
				} else if (GameConsts.IsFiremanHouse (type)) {
					res.fireman = 1;
                    if (type.ToString().Contains("2"))
                    {
                        res.fireman = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        res.fireman = 3;
                    }
				} else if (GameConsts.IsWizardHouse (type)) {
					res.wizard = 1;
                    if (type.ToString().Contains("2"))
                    {
                        res.wizard = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        res.wizard = 3;
                    }
				}
                else if (GameConsts.IsHumoristHouse(type))
                {
                    res.humorist = 1;
                    if (type.ToString().Contains("2"))
                    {
                        res.humorist = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        res.humorist = 3;
                    }
                }
                else {
					// Other built objects read their give row under the build key, even when the
					// action is Demolish.
					Act_Type_Raw raw_type = getRawActType (type, ActionType.Act_Obj_Build);
					if (acts_gives.ContainsKey (raw_type)) {
						res.AddResources (acts_gives [raw_type]);
					}
				}
			}
			else if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take) {
				// A resource object reached through removal is rerouted to gathering, so its
				// gather row supplies the reward.
				if (action == ActionType.Act_Obst_Remove && GameConsts.IsResource (type)) {
					action = ActionType.Act_Res_Take;
				}
				Act_Type_Raw raw_type = getRawActType (type, action);
				if (acts_gives.ContainsKey (raw_type)) {
					res.AddResources (acts_gives [raw_type]);
				}
			}
			else if (action == ActionType.Act_Res_Product || action == ActionType.Act_Obj_Work) {
                // Work and production share one key, so a working building pays its production
                // row.
                if (action == ActionType.Act_Obj_Work)
                {
                    action = ActionType.Act_Res_Product;
                }
				Act_Type_Raw raw_type = getRawActType (type, action);
				if (acts_gives.ContainsKey (raw_type)) {
					res.AddResources (acts_gives [raw_type]);
				}
			}

            

			return res;
		}

		/// <summary>
		/// Looks up the cost under the type returned by GameConsts.GetUpgradeType, combined with
		/// the upgrade action.
		/// </summary>
		public ResourcesAmount GetUpgradeCost(ObjectType type, int curLevel)
		{
			ResourcesAmount res = new ResourcesAmount ();
			type = GameConsts.GetUpgradeType(type);
			Act_Type_Raw raw_type = getRawActType (type, ActionType.Act_Obj_Upgrade);
			if(acts_costs.ContainsKey(raw_type))
			{
				res.AddResources(acts_costs [raw_type]);
			}
			return res;
		}

		/// <summary>
		/// A garden tree under Act_Obj_Upgrade resolves to act_water_seedbed, so this returns the
		/// watering cost.
		/// </summary>
		public ResourcesAmount GetTreeGrowCost()
		{
			ResourcesAmount res = new ResourcesAmount ();
			Act_Type_Raw raw_type = getRawActType (ObjectType.Obj_GardenTree, ActionType.Act_Obj_Upgrade);
			if(acts_costs.ContainsKey(raw_type))
			{
				res.AddResources(acts_costs [raw_type]);
			}
			return res;
		}

		/// <summary>
		/// A dead tree under Act_Obj_Build resolves to act_restore_tree.
		/// </summary>
		public ResourcesAmount GetTreeRestoreCost()
		{
			ResourcesAmount res = new ResourcesAmount ();
			Act_Type_Raw raw_type = getRawActType (ObjectType.Obj_DeadTree, ActionType.Act_Obj_Build);
			if(acts_costs.ContainsKey(raw_type))
			{
				res.AddResources(acts_costs [raw_type]);
			}
			return res;
		}

		/// <summary>
		/// Checks acts_costs but reads acts_time; LoadCosts fills both from the same rows, so a key
		/// in one is present in the other. Returns 0 when the config has no act_stun_delay row.
		/// </summary>
		public float GetStunCooldownTime()
        {
            if(acts_costs.ContainsKey(Act_Type_Raw.act_stun_delay))
            {
                return acts_time[Act_Type_Raw.act_stun_delay];
            }

			return 0;
		}

        /// <summary>
        /// Uses a fixed key, act_kill_monster01, which getRawActType never builds, so this getter
        /// is the only way to read it.
        /// </summary>
        public ResourcesAmount GetGremlinKillCost()
        {
            ResourcesAmount res = new ResourcesAmount ();
            Act_Type_Raw raw_type = Act_Type_Raw.act_kill_monster01;
            if (acts_costs.ContainsKey(raw_type))
            {
                res.AddResources(acts_costs[raw_type]);
            }
            return res;
        }

        /// <summary>
        /// Reads one fixed key from acts_costs and returns a result with nothing added when the row
        /// is missing; the getters below follow the same pattern.
        /// </summary>
        public ResourcesAmount GetSignalTowerBurnCost()
        {
            ResourcesAmount res = new ResourcesAmount ();
            Act_Type_Raw raw_type = Act_Type_Raw.act_burn_signal_fire;
            if (acts_costs.ContainsKey(raw_type))
            {
                res.AddResources(acts_costs[raw_type]);
            }
            return res;
        }

        public ResourcesAmount GetWaterlilyPlantCost()
        {
            ResourcesAmount res = new ResourcesAmount ();
            Act_Type_Raw raw_type = Act_Type_Raw.act_plant_waterlily;
            if (acts_costs.ContainsKey(raw_type))
            {
                res.AddResources(acts_costs[raw_type]);
            }
            return res;
        }

        /// <summary>
        /// The kraken kill key is reachable only through this getter, since getRawActType never
        /// builds it.
        /// </summary>
        public ResourcesAmount GetRemoveKrakenCost()
        {
            ResourcesAmount res = new ResourcesAmount ();
            Act_Type_Raw raw_type = Act_Type_Raw.act_kill_kraken;
            if (acts_costs.ContainsKey(raw_type))
            {
                res.AddResources(acts_costs[raw_type]);
            }
            return res;
        }

        /// <summary>
        /// Reads the cost row of act_speedup_production, the same key getRawActType builds for
        /// Act_Obj_SpeedUpProduction.
        /// </summary>
        public ResourcesAmount GetSpeedUpProductionCost()
        {
            ResourcesAmount res = new ResourcesAmount ();
            Act_Type_Raw raw_type = Act_Type_Raw.act_speedup_production;
            if (acts_costs.ContainsKey(raw_type))
            {
                res.AddResources(acts_costs[raw_type]);
            }
            
            return res;
        }

    }
}
