using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		#region Managers

		// The waterlily's sprite animation library and the stages of the epic buildings.
		static void SpecialManagers(GameObject managers)
		{
			var libs = Kit.Make<AnimationsLibsManager>("AnimationsLibsManager", managers);
			libs.waterlilyAnimation = Kit.Obj("WaterlilyAnimation", libs.gameObject).AddComponent<tk2dSpriteAnimation>();

			var epic = Kit.Make<EpicBuildingsController>("EpicBuildingsController", managers);
			Kit.Set(epic, "epicBuildingList", EpicBuildings());
		}

		// Every epic building with three stages: its first texture is the sprite the object starts with,
		// each removal shows the next; the texts are the hint's title at each stage.
		static EpicBuildingList EpicBuildings()
		{
			var epics = new Dictionary<ObjectType, string>
			{
				{ ObjectType.Obst_Aircraft, "game_hnt_build_aircraft" },
				{ ObjectType.Obst_Beacon, "game_hnt_build_beacon" },
				{ ObjectType.Obst_Bigwood, "game_hnt_build_bigwood" },
				{ ObjectType.Obst_Glider, "game_hnt_build_glider" },
				{ ObjectType.Obst_Gong, "game_hnt_build_gong" },
				{ ObjectType.Obst_Greatwall, "game_hnt_build_greatwall" },
				{ ObjectType.Obst_Helicopter, "game_hnt_build_helicopter" },
				{ ObjectType.Obst_Hermitage, "game_hnt_build_hermitage" },
				{ ObjectType.Obst_Hospital, "game_hnt_build_hospital" },
				{ ObjectType.Obj_ConcertHall, "game_hnt_build_concerthall" },
				{ ObjectType.Obst_Hourglass, "game_hnt_build_hourglass" },
				{ ObjectType.Obst_Iceboulder, "game_hnt_build_iceboulder" },
				{ ObjectType.Obst_Martialarts, "game_hnt_build_martialarts" },
				{ ObjectType.Obst_Offroad, "game_hnt_build_offroad" },
				{ ObjectType.Obst_Pandastatue, "game_hnt_build_pandastatue" },
				{ ObjectType.Obst_Redchest, "game_hnt_build_redchest" },
				{ ObjectType.Obst_Support, "game_hnt_build_support" },
				{ ObjectType.Obst_Shelter, "game_hnt_build_shelter" },
				{ ObjectType.Obst_Fiord, "game_hnt_build_fiord" },
				{ ObjectType.Obst_Treehouse, "game_hnt_build_treehouse" },
				{ ObjectType.Obj_Castle, "game_hnt_goal_object10" },
				{ ObjectType.Res_Key, "game_hnt_build_key" },
				{ ObjectType.Res_Crown, "game_hnt_build_crown" },
			};
			var list = new List<EpicBuildingCopy>();
			foreach (var epic in epics)
			{
				string sprite = BaseObject.GetSpriteName(epic.Key, 0, 0);
				var copy = new EpicBuildingCopy();
				Kit.Set(copy, "_objectType", epic.Key);
				Kit.Set(copy, "_sprites", new List<Texture> { Blank(sprite), Blank(sprite + "_2"), Blank(sprite + "_3") });
				Kit.Set(copy, "_localizedText", new List<string> { epic.Value, epic.Value, epic.Value });
				Kit.Set(copy, "_additionalObjects", new List<GameObject>());
				list.Add(copy);
			}
			var asset = ScriptableObject.CreateInstance<EpicBuildingList>();
			Kit.Set(asset, "_epicBuildings", list);
			return asset;
		}

		static Texture Blank(string name)
		{
			return new Texture2D(4, 4) { name = name };
		}

		#endregion

		#region Prefab parts

		// The flowers and leaves that show once the tree lives again, and a particle group for each kind of garden tree.
		static void DeadTreeParts(DeadTree tree)
		{
			tree.sprite_flowers = MeshSprite("Flowers", tree.gameObject, 0f, 0f);
			tree.leafParticles = Particles("LeafParticles", tree.gameObject, 0.6f);
			var particles = new List<GameObject>();
			for (int i = 1; i <= 3; i++)
			{
				particles.Add(Particles("TreeParticles" + i, tree.gameObject, 1f).gameObject);
				particles[i - 1].SetActive(false);
			}
			Kit.Set(tree, "_particles", particles);
		}

		static void StoneheadgeParts(Stoneheadge part)
		{
			part.sparkleParticles = Particles("SparkleParticles", part.gameObject, 1f);
		}

		// The great tree's restoring animation.
		static void MagicTreeParts(MagicTree tree)
		{
			tree.m_Animator = Kit.Obj("Tree", tree.gameObject).AddComponent<Animation>();
			tree.m_Animator.AddClip(new AnimationClip { name = "magic_tree_restore", length = 2f }, "magic_tree_restore");
		}

		// The signal fire, lit by the restoration.
		static void TowerParts(Tower tower)
		{
			Kit.Set(tower, "signal", Signal(tower.gameObject));
		}

		static void StatueParts(Statue statue)
		{
			statue.signal = Signal(statue.gameObject);
		}

		// The restored wharf stands a little lower than the broken one.
		static void WharfParts(Wharf wharf)
		{
			wharf.offset = new Vector3(0f, -20f, 0f);
		}

		// A station: the cabin with its particles and their places, the rope, and where the cabin stops at each end.
		// No highlight: the second station drops its collider, which the highlight reads.
		static void CablewayParts(Cableway station)
		{
			var go = station.gameObject;
			var highlight = go.GetComponent<HighlightingObject>();
			if (highlight != null)
			{
				Object.DestroyImmediate(highlight);
			}
			station.Cabin = MeshSprite("Cabin", go, 0f, 60f).gameObject;
			var cabinParticle = Particles("CabinParticle", station.Cabin, 1f).gameObject;
			Kit.Set(station, "_cabineParticle", cabinParticle);
			Kit.Set(station, "_particleToLeftPosition", Kit.Obj("ParticleToLeft", station.Cabin, -20f, 0f).transform);
			Kit.Set(station, "_particleToRightPosition", Kit.Obj("ParticleToRight", station.Cabin, 20f, 0f).transform);
			station.Rope = Kit.Obj("Rope", go).AddComponent<LineRenderer>();
			station.LeftStationRopeStart = Kit.Obj("LeftStationRopeStart", go, 0f, 70f).transform;
			station.RightStationRopeFinish = Kit.Obj("RightStationRopeFinish", go, 0f, 70f).transform;
			station.CabinLeftStation = Kit.Obj("CabinLeftStation", go, 0f, 60f).transform;
			station.CabinRightStation = Kit.Obj("CabinRightStation", go, 0f, 60f).transform;
			station.sparkleParticles = Particles("SparkleParticles", go, 1f);
		}

		static GameObject Signal(GameObject parent)
		{
			var signal = Kit.Obj("Signal", parent, 0f, 80f);
			signal.AddComponent<ParticleSystem>();
			signal.SetActive(false);
			return signal;
		}

		#endregion
	}
}
