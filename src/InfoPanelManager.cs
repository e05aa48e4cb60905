/*
 * Shows one info panel for a tapped map object. ShowInfoPanel picks a category from the object's
 * type and state, and the Info* helpers pick localization keys for the title and the need and give
 * labels. InfoPanel then fills the shared need and give amounts and shows one of the prebuilt
 * panels. Each show first hides the panel tracked in currShowedPanel, moves the common container
 * above the object, and then picks a panel from the panels array by how many resource types are
 * needed. Awake must find the tk2dCamera before any panel is shown, because positioning clamps
 * against its native resolution.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager> 
	{		
		/// <summary>
		/// Parent of all panels; SetPosition moves only this transform, so every panel appears at
		/// the same place.
		/// </summary>
		public Transform panelsContainer;
		/// <summary>
		/// Indexed by the number of needed resource types minus one: entry 0 serves zero or one
		/// needed type, entry 1 serves two types, and so on.
		/// </summary>
		public InfoPanel[] panels;
		
		/// <summary>
		/// The panel last shown, kept so the next show or HideInfoPanel can hide it; null when
		/// nothing is shown.
		/// </summary>
		private InfoPanel currShowedPanel;
		/// <summary>
		/// The action the object currently allows, taken from GameLogicManager; it decides the
		/// needed amounts and, in the fallback branch, the reward.
		/// </summary>
		private ActionType objAction;
		
		private Vector3 pos = Vector3.zero;
		/// <summary>
		/// Raises the panel 100 world units above the object's position.
		/// </summary>
		private Vector3 panelOffset = new Vector3(0,100,0);
		/// <summary>
		/// Both amounts are reused for every show and cleared first, so nothing from the previous
		/// object carries over.
		/// </summary>
		private ResourcesAmount resNeed = new ResourcesAmount();
		private ResourcesAmount resGive = new ResourcesAmount();
		/// <summary>
		/// Loop index and needed-type count, kept as fields and reset on each use in InfoPanel.
		/// </summary>
		private int i,counter;
		
		private tk2dCamera _camera;
		
		/// <summary>
		/// SetPosition reads the camera found here, so a tk2dCamera must be in the scene before any
		/// panel is shown.
		/// </summary>
		private void Awake()
		{
			// Connect camera
			_camera = FindObjectOfType(typeof(tk2dCamera)) as tk2dCamera;
		}

		/// <summary>
		/// Routes by ObjectType. Building sites, fixed build targets, destroyed farms, the crown
		/// and the key use the build texts. Tiered buildings use the upgrade texts. Working farms,
		/// stones, wood and resource pickups show what they give. The other obstacles and
		/// unrestored special objects show only what they need.
		/// </summary>
		public void ShowInfoPanel(BaseMapObject obj)
		{			
			switch (obj.ObjectType) 
			{
				case ObjectType.Obj_BuildingPlace:			InfoBuild(obj); 						break;
				
				case ObjectType.Obj_House01:
				case ObjectType.Obj_House02:
				case ObjectType.Obj_WizardHouse01:
				case ObjectType.Obj_WizardHouse02:
				case ObjectType.Obj_FiremanHouse01:
				case ObjectType.Obj_FiremanHouse02:
				case ObjectType.Obj_Mill01:
				case ObjectType.Obj_Mill02:
				case ObjectType.Obj_Sawmill01:
				case ObjectType.Obj_Sawmill02:
				case ObjectType.Obj_Quarry01:
				case ObjectType.Obj_Quarry02:
				case ObjectType.Obj_Mine01:
				case ObjectType.Obj_Mine02:
				case ObjectType.Obj_HumoristHouse01:
				case ObjectType.Obj_HumoristHouse02:		InfoUpgrade(obj); 						break;
				
				case ObjectType.Obj_House03:
				case ObjectType.Obj_WizardHouse03:
				case ObjectType.Obj_FiremanHouse03:
				case ObjectType.Obj_Mill03:
				case ObjectType.Obj_Sawmill03:
				case ObjectType.Obj_Quarry03:
				case ObjectType.Obj_Mine03:
				case ObjectType.Obj_HumoristHouse03:		InfoUpgrade(obj); 						break;
				
				case ObjectType.Obj_Farm01:
				case ObjectType.Obj_Farm02:
				case ObjectType.Obj_Farm03:
				// A destroyed farm is offered for rebuilding; a working one shows its need and its
				// yield.
				case ObjectType.Obj_Farm04:			if( (obj as Farm).isDestroyed )
														InfoBuild(obj); 
													else
														InfoGiveResources(obj);
													break;
				
				case ObjectType.Obst_Stone01:
				case ObjectType.Obst_Stone02:
				case ObjectType.Obst_Stone03:
				case ObjectType.Obst_Wood01:
				case ObjectType.Obst_Wood02:
				case ObjectType.Obst_Wood03:				InfoGiveResources(obj); 				break;
				
				case ObjectType.Obst_Swamp01:
				case ObjectType.Obst_Swamp02:
				case ObjectType.Obst_Swamp03:
				case ObjectType.Obst_Pit01:
				case ObjectType.Obst_Pit02:
				case ObjectType.Obst_Pit03:
				case ObjectType.Obst_Bridge01:
				case ObjectType.Obst_Bridge02:
				case ObjectType.Obst_Bridge03:
				case ObjectType.Obst_Bridge04:
				case ObjectType.Obst_Slepyhead:
				case ObjectType.Obst_Waterlily:
				case ObjectType.Obst_Troll:
				case ObjectType.Obst_Fern01:
				case ObjectType.Obst_Kraken:				InfoNotGiveResources(obj); 				break;
				
				case ObjectType.Res_Food:
				case ObjectType.Res_Wood: 
				case ObjectType.Res_Stone:
				case ObjectType.Res_Gem:					InfoGiveResources(obj); 				break;
				
				// Here and in the cases below, when the state check fails nothing is called, so no
				// new panel appears and any panel already shown stays open; unlisted types behave
				// the same way.
				case ObjectType.Obj_DeadTree:				if( !(obj as DeadTree).isRestored )	
																InfoNotGiveResources(obj);			break;
				
				case ObjectType.Obj_Castle: 				InfoBuild(obj); 						break;
				
				// Shown only while the garden tree has not reached its tree state.
				case ObjectType.Obj_GardenTree:				if( (obj as GardenTree).state != GardenTree.State.tree ) 
																InfoNotGiveResources(obj);			break;
				
				case ObjectType.Obj_Stoneheadge:			if( !(obj as Stoneheadge).isRestore ) 
																InfoNotGiveResources(obj); 			break;
				
				// Unlike the restore checks around it, this shows a panel only while the water
				// column is destroyed.
				case ObjectType.Obj_WaterColumn:			if( (obj as WaterColumn).isDestroyed ) 
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_MagicTree:				if( !(obj as MagicTree).isRestore ) 	
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_Behives:				if( !(obj as Beehives).isRestore ) 		
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_FishNet:				if( !(obj as FishNet).isRestore ) 		
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_Tower:					if( !(obj as Tower).isRestore ) 		
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_Portal:					if( !(obj as Portal).isActivated ) 		
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_Cableway:				if( !(obj as Cableway).isRestore ) 		
																InfoNotGiveResources(obj);			break;
				
				case ObjectType.Obj_Wharf:					if( !(obj as Wharf).isRestore ) 		
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_Altar:					if( !(obj as Altar).isRestored ) 		
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obj_Statue:					if( !(obj as Statue).isRestore )	
																InfoNotGiveResources(obj); 			break;
				
				case ObjectType.Obst_Aircraft:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Beacon:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Bigwood:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Glider:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Gong:					InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Greatwall:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Helicopter:			InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Hermitage:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Hospital:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Hourglass:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Iceboulder:			InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Martialarts:			InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Offroad:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Pandastatue:			InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Redchest:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Support:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Fiord:					InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Treehouse:				InfoBuild(obj); 						break;
				
				case ObjectType.Obst_Shelter:				InfoBuild(obj); 						break;
				
				case ObjectType.Obj_ConcertHall:			InfoBuild(obj); 						break;
				
				case ObjectType.Res_Crown:					InfoBuild(obj); 						break;
				
				case ObjectType.Res_Key:					InfoBuild(obj); 						break;
			}
		}

		/// <summary>
		/// Does nothing when no panel is tracked; otherwise hides the panel and clears the
		/// reference, so a second call does nothing.
		/// </summary>
		public void HideInfoPanel()
		{
			if (currShowedPanel != null) 
			{
				currShowedPanel.Hide();
				currShowedPanel = null;
			}
		}
		
		/// <summary>
		/// Picks the title key for objects shown with the build label; only building sites and
		/// farms get a give label, and every other target passes an empty one.
		/// </summary>
		void InfoBuild(BaseMapObject obj)
		{
			if(obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				// A building site is titled by what it will become; targets outside these eight,
				// including upper tiers, fall to default and show no panel.
				switch ((obj as BuildingArea).objToBuild)
				{
					case ObjectType.Obj_House01:
					{
						InfoPanel(obj, "game_hnt_build_area01", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_WizardHouse01:
					{
						InfoPanel(obj, "game_hnt_build_area02", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_FiremanHouse01:
					{
						InfoPanel(obj, "game_hnt_build_area03", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_Mill01:
					{
						InfoPanel(obj, "game_hnt_build_area04", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_Sawmill01:
					{
						InfoPanel(obj, "game_hnt_build_area05", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_Quarry01:
					{
						InfoPanel(obj, "game_hnt_build_area06", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_Mine01:
					{
						InfoPanel(obj, "game_hnt_build_area07", "game_hnt_build", "game_hnt_give");
					} break;
					case ObjectType.Obj_HumoristHouse01:
					{
						InfoPanel(obj, "game_hnt_build_area09", "game_hnt_build", "game_hnt_give");
					} break;
					
					default: break;
				}				
			
				return;
			}
			
			// Farms reach this point only when destroyed, and they keep the give label so the
			// farm's Work reward can be listed.
			if(	obj.ObjectType == ObjectType.Obj_Farm01 ||
				obj.ObjectType == ObjectType.Obj_Farm02 ||
				obj.ObjectType == ObjectType.Obj_Farm03 ||
				obj.ObjectType == ObjectType.Obj_Farm04)
			{
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
				return;
			}
			
			// Some cases use fixed keys and others derive the key from
			// GameConsts.ObjectTypeToInfoName; types with no case here show nothing.
			switch (obj.ObjectType)
			{
				case ObjectType.Obst_Aircraft:
				{
					InfoPanel(obj, "game_hnt_build_aircraft", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Beacon:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Bigwood:
				{
					InfoPanel(obj, "game_hnt_build_bigwood", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Glider:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Gong:
				{
					InfoPanel(obj, "game_hnt_build_gong", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Greatwall:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Helicopter:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Hermitage:
				{
					InfoPanel(obj, "game_hnt_build_hermitage", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Hospital:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Hourglass:
				{
					InfoPanel(obj, "game_hnt_build_hourglass", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Iceboulder:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Martialarts:
				{
					InfoPanel(obj, "game_hnt_build_martialarts", "game_hnt_build", string.Empty);	
				} break;
				
				case ObjectType.Obst_Offroad:
				{
					InfoPanel(obj, "game_hnt_build_offroad", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Pandastatue:
				{
					InfoPanel(obj, "game_hnt_build_pandastatue", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Redchest:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Support:
				{
					InfoPanel(obj, "game_hnt_build_support", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Shelter:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Treehouse:
				{
					InfoPanel(obj, "game_hnt_build_treehouse", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obst_Fiord:
				{
					InfoPanel(obj, "game_hnt_build_fiord", "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obj_ConcertHall:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
				
				case ObjectType.Obj_Castle:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;

				case ObjectType.Res_Crown:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;

				case ObjectType.Res_Key:
				{
					InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", string.Empty);
				} break;
			}
		}
		
		/// <summary>
		/// For tiered buildings, InfoPanel decides whether to show the upgrade cost with the next
		/// tier's yield, or only the current yield.
		/// </summary>
		void InfoUpgrade(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");
		}

		void InfoGiveResources(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "game_hnt_give");
		}

		/// <summary>
		/// Kraken and fern are checked before the type-derived key and get fixed title keys; every
		/// branch leaves the give label empty.
		/// </summary>
		void InfoNotGiveResources(BaseMapObject obj)
		{
			if (obj.IsKraken) 
			{
				InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", string.Empty);
			} 
			else if (obj.IsFern) 
			{
				InfoPanel(obj, "game_hnt_obstacle10", "game_hnt_need", string.Empty);
			} 
			else 
			{
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", string.Empty);
			}
		}
		
		/// <summary>
		/// Order matters: the old panel is hidden, the container is moved and the action is
		/// resolved. The needed amount for that action is taken before the type-specific rules
		/// below, which may clear it, fill the give amount or both.
		/// </summary>
		void InfoPanel(BaseMapObject obj, string titleLabel, string needlabel, string giveLabel)
		{
			HideInfoPanel();
			
			SetPosition(obj);
			
			objAction = GameLogicManager.I.GetAvailableAction(obj, true);
			 
			resNeed.Clear();
			resGive.Clear();
			resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));
			
			if(obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				// Sites for the three house kinds show their Build reward; any other site target
				// shows the Work reward of the building it will become.
				if((obj as BuildingArea).objToBuild == ObjectType.Obj_House01 || (obj as BuildingArea).objToBuild == ObjectType.Obj_FiremanHouse01 || (obj as BuildingArea).objToBuild == ObjectType.Obj_WizardHouse01)
				{
					resGive.AddResources( ObjectsDataManager.I.GetReward( (obj as BuildingArea).objToBuild, ActionType.Act_Obj_Build ) );
				}
				else
				{
					resGive.AddResources( ObjectsDataManager.I.GetReward( (obj as BuildingArea).objToBuild, ActionType.Act_Obj_Work ) );
				}
			}
			else if(obj.ObjectType == ObjectType.Obj_House01 || obj.ObjectType == ObjectType.Obj_House02 || 
				obj.ObjectType == ObjectType.Obj_FiremanHouse01 || obj.ObjectType == ObjectType.Obj_FiremanHouse02 || 
				obj.ObjectType == ObjectType.Obj_WizardHouse01 || obj.ObjectType == ObjectType.Obj_WizardHouse02)
			{
				// ObjectType + 1 is the enum member declared right after the current one, so this
				// relies on tiers being declared in order, e.g. Obj_House01 + 1 giving
				// Obj_House02. If that next tier exists in the level, the cost stays and the next
				// tier's build reward is shown; otherwise the cost is cleared and only the current
				// reward is shown.
				if(LevelDataManager.I.IsBuildingPresent( obj.ObjectType + 1 ))
				{
					resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType + 1, ActionType.Act_Obj_Build ) );
				}
				else
				{
					resNeed.Clear();
					resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType, ActionType.Act_Obj_Build ) );
				}
			}
			else if(obj.ObjectType == ObjectType.Obj_House03 || 
				obj.ObjectType == ObjectType.Obj_FiremanHouse03 || 
				obj.ObjectType == ObjectType.Obj_WizardHouse03)
			{
				// The top tier has no next tier, so the cost is dropped and only its own build
				// reward is listed.
				resNeed.Clear();
				resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType, ActionType.Act_Obj_Build ) );
			}
			else if(obj.ObjectType == ObjectType.Obj_Mill01 || obj.ObjectType == ObjectType.Obj_Mill02 || 
				obj.ObjectType == ObjectType.Obj_Sawmill01 || obj.ObjectType == ObjectType.Obj_Sawmill02 || 
				obj.ObjectType == ObjectType.Obj_Quarry01 || obj.ObjectType == ObjectType.Obj_Quarry02 || 
				obj.ObjectType == ObjectType.Obj_Mine01 || obj.ObjectType == ObjectType.Obj_Mine02)
			{
				// Same next-tier rule as for houses, but using Work rewards for the production
				// buildings.
				if(LevelDataManager.I.IsBuildingPresent( obj.ObjectType + 1 ))
				{
					resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType + 1, ActionType.Act_Obj_Work ) );
				}
				else
				{
					resNeed.Clear();
					resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType, ActionType.Act_Obj_Work ) );
				}
			}
			else if(obj.ObjectType == ObjectType.Obj_Mill03 || 
				obj.ObjectType == ObjectType.Obj_Sawmill03 || obj.ObjectType == ObjectType.Obj_Quarry03 || 
				obj.ObjectType == ObjectType.Obj_Mine03)
			{
				resNeed.Clear();
				resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType, ActionType.Act_Obj_Work ) );
			}
			else if(obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 || 
					obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
			{
				resGive.AddResources( ObjectsDataManager.I.GetReward( obj.ObjectType, ActionType.Act_Obj_Work ) );
			}
			else if(obj as Obstacle != null && (obj as Obstacle).creator != ObjectType.Obj_None)
			{
				if((obj as Obstacle).creator == ObjectType.Obj_Altar)
				{
					resGive.AddResources( ObjectsDataManager.I.GetAltarReward( obj.ObjectType ) );
				}
				else
				{
					objAction = ActionType.Act_Res_Product;
					resGive.AddResources( ObjectsDataManager.I.GetReward( (obj as Obstacle).creator, ActionType.Act_Res_Product ) );
				}
			}
			else
			{
				// All remaining objects take the reward GameLogicManager gives for the resolved
				// action.
				resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
			}
			
			// Counts resource types with a positive need. For example, a need of 5 food and 3 wood
			// gives counter 2 and panels[1], while no need at all still gives counter 1 and
			// panels[0]. The panels array must hold at least as many entries as there are resource
			// types that can be needed at once.
			counter = 0;
			for(i=0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if( resNeed[i] > 0 )
					counter++;
			}
			counter = Mathf.Max(counter, 1);
			
			currShowedPanel = panels[counter-1];
			panels[counter-1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive);
		}
		
		/// <summary>
		/// Places the container 100 units above the object, at the container's own depth. It is
		/// then kept 300 units inside each edge of the camera's native resolution, centered on the
		/// origin; e.g. a native width of 1024 limits x to -212..212.
		/// </summary>
		void SetPosition(BaseMapObject obj)
		{
			pos = obj.transform.position;
			pos += panelOffset;
			pos.z = panelsContainer.transform.position.z;
			
			pos.x = Mathf.Clamp(pos.x, -((_camera.NativeResolution.x)/2) + 300, ((_camera.NativeResolution.x)/2) - 300);
			pos.y = Mathf.Clamp(pos.y, -((_camera.NativeResolution.y)/2) + 300, ((_camera.NativeResolution.y)/2) - 300);
			
			panelsContainer.transform.position = pos;
		}
	}
}
