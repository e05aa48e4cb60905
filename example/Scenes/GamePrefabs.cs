/*
 * Builds the prefabs that level scenes use: map objects, units, enemies, effects, the environment
 * object and the work panel, all on one sprite atlas. GameAssets is the entry. It fills holder
 * ObjectsManager and EffectManager components kept in static fields, so later scene loads reuse
 * them. CopyPrefabs then hands a holder's prefab fields to a scene's own manager. MapPrefab,
 * UnitPrefab and EffectPrefab add components, wire the fields the game scripts read and register
 * the object with Engine.Prefab. Clip and Model describe animator states with events placed in
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// Two work points, left and right below the object.
		static readonly Vector2[] TwoPoints = { new Vector2(-40f, -30f), new Vector2(40f, -30f) };

		// Three work points: left, right and in front.
		static readonly Vector2[] ThreePoints = { new Vector2(-50f, -30f), new Vector2(50f, -30f), new Vector2(0f, -60f) };

		#region Assets

		// The level's prefabs and atlas are assets: built on the first load and kept across scene loads (Engine.Reset forgets them).
		static GameObject assets;
		/// <summary>
		/// The one atlas that map objects, enemies, the environment object, seeds and resource
		/// icons all point at.
		/// </summary>
		static tk2dSpriteCollectionData assetAtlas;
		/// <summary>
		/// Holds the object prefab fields that ObjectPrefabs sets, for CopyPrefabs to read.
		/// </summary>
		static ObjectsManager assetObjects;
		static EffectManager assetEffects;
		static GameObject assetEnvironment;
		static GameObject assetWorkPanel;

		static void GameAssets()
		{
			// Later calls return here, so the prefabs and atlas are built only once while assets
			// stays set.
			if (assets != null)
			{
				return;
			}
			// The root is registered as a prefab. The atlas and both holders hang under it, while
			// the environment and work panel become separate prefab roots.
			assets = Engine.Prefab(Kit.Obj("GameAssets"));
			assetAtlas = Kit.Obj("ObjectsAtlas", assets).AddComponent<tk2dSpriteCollectionData>();
			// Holders of the prefab lists, never awoken: the scene's managers get copies of their fields.
			assetObjects = Kit.Obj("ObjectsPrefabs", assets).AddComponent<ObjectsManager>();
			// Objects are built before effects. Both get the same atlas, so every objectsAtlas
			// field refers to this one instance.
			ObjectPrefabs(assetObjects, assetAtlas);
			assetEffects = Kit.Obj("EffectsPrefabs", assets).AddComponent<EffectManager>();
			EffectPrefabs(assetEffects, assetAtlas);

			assetEnvironment = Kit.Obj("EnvObject");
			assetEnvironment.AddComponent<MeshRenderer>();
			var env = assetEnvironment.AddComponent<BaseEnvObject>();
			env.objectsEnvAtlas = assetAtlas;
			// The sprite sits on the environment object itself, next to its MeshRenderer.
			env.spriteEnvObject = assetEnvironment.AddComponent<tk2dSprite>();
			Engine.Prefab(assetEnvironment);

			assetWorkPanel = Kit.Obj("WorkPanel");
			// The timer text is a child of the panel and is written into the component by field
			// name through Kit.Set.
			Kit.Set(assetWorkPanel.AddComponent<WorkPanel>(), "timerLabel", Kit.Text("Timer", assetWorkPanel));
			Engine.Prefab(assetWorkPanel);
		}

		// The prefab fields (GameObject and List<GameObject>) of a holder, set on the scene's manager.
		static void CopyPrefabs<T>(T from, T to) where T : Component
		{
			// Only public instance fields are read. Private fields and properties are never
			// copied.
			foreach (var field in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
			{
				// Only fields typed exactly GameObject or List<GameObject> qualify, so atlas
				// fields stay the scene manager's own.
				if (field.FieldType == typeof(GameObject) || field.FieldType == typeof(List<GameObject>))
				{
					// A list is passed by reference, so the holder and the scene manager share the
					// same List object.
					field.SetValue(to, field.GetValue(from));
				}
			}
		}

		#endregion

		#region Level objects

		// Every prefab of ObjectsManager, with its component.
		static void ObjectPrefabs(ObjectsManager manager, tk2dSpriteCollectionData atlas)
		{
			// A plain obstacle-like object with two work points.
			GameObject Plain(string name) => MapPrefab<Obstacle>(name, atlas, TwoPoints).gameObject;

			// BaseObject is built as a BaseMapObject, so it gets the two work points as well.
			manager.prefab_baseObject = MapPrefab<BaseMapObject>("BaseObject", atlas, TwoPoints).gameObject;

			manager.prefab_worker = WorkerPrefab();
			UnitPrefabs(manager, atlas);

			// Each house kind yields three prefabs, such as House01 to House03, all housing the
			// given worker type.
			manager.prefabs_houses = Houses("House", atlas, ResourceType.Res_Worker);
			manager.prefabs_wizardHouses = Houses("WizardHouse", atlas, ResourceType.Res_Wizard);
			manager.prefabs_firemanHouses = Houses("FiremanHouse", atlas, ResourceType.Res_Fireman);
			manager.prefabs_humoristHouses = Houses("HumoristHouse", atlas, ResourceType.Res_Humorist);

			manager.prefab_hall = MapPrefab<Hall>("Hall", atlas, TwoPoints, hall => HallParts(hall, atlas)).gameObject;

			// Each production kind yields three levels that all make the same product.
			manager.prefabs_mills = ProductionBuildings("Mill", atlas, ResourceType.Res_Food);
			manager.prefabs_sawmills = ProductionBuildings("Sawmill", atlas, ResourceType.Res_Wood);
			manager.prefabs_quarries = ProductionBuildings("Quarry", atlas, ResourceType.Res_Stone);
			manager.prefabs_mines = ProductionBuildings("Mine", atlas, ResourceType.Res_Gem);

			// prefab_obstacle must be set before EnemyPrefabs runs, because that method adds a 2D
			// collider to this prefab.
			manager.prefab_obstacle = Plain("Obstacle");
			manager.prefab_buildingArea = MapPrefab<BuildingArea>("BuildingArea", atlas, ThreePoints).gameObject;
			manager.prefab_farm = MapPrefab<Farm>("Farm", atlas, TwoPoints).gameObject;
			manager.prefab_deadTree = MapPrefab<DeadTree>("DeadTree", atlas, TwoPoints, DeadTreeParts).gameObject;
			manager.prefab_stoneHeadge = MapPrefab<Stoneheadge>("Stoneheadge", atlas, ThreePoints, StoneheadgeParts).gameObject;
			manager.prefab_magicTree = MapPrefab<MagicTree>("MagicTree", atlas, ThreePoints, MagicTreeParts).gameObject;
			manager.prefab_bees = MapPrefab<Bees>("Bees", atlas, TwoPoints).gameObject;
			manager.prefab_beehives = MapPrefab<Beehives>("Beehives", atlas, TwoPoints).gameObject;
			manager.prefab_fishnet = MapPrefab<FishNet>("FishNet", atlas, TwoPoints).gameObject;
			manager.prefab_tower = MapPrefab<Tower>("Tower", atlas, TwoPoints, TowerParts).gameObject;
			manager.prefab_wharf = MapPrefab<Wharf>("Wharf", atlas, TwoPoints, WharfParts).gameObject;
			manager.prefab_waterlily = Plain("Waterlily");
			manager.prefab_portal = MapPrefab<Portal>("Portal", atlas, TwoPoints).gameObject;
			manager.prefab_altar = MapPrefab<Altar>("Altar", atlas, TwoPoints).gameObject;
			manager.prefab_castle = MapPrefab<Castle>("Castle", atlas, ThreePoints).gameObject;
			manager.prefab_statue = MapPrefab<Statue>("Statue", atlas, TwoPoints, StatueParts).gameObject;
			manager.prefab_cableway = MapPrefab<Cableway>("Cableway", atlas, TwoPoints, CablewayParts).gameObject;
			manager.prefab_key = Plain("Key");
			manager.prefab_crown = Plain("Crown");

			// These all share the Obstacle component and two work points. Only their names differ.
			manager.prefab_aircraft = Plain("Aircraft");
			manager.prefab_beacon = Plain("Beacon");
			manager.prefab_bigwood = Plain("Bigwood");
			manager.prefab_glider = Plain("Glider");
			manager.prefab_gong = Plain("Gong");
			manager.prefab_greatwall = Plain("Greatwall");
			manager.prefab_helicopter = Plain("Helicopter");
			manager.prefab_hermitage = Plain("Hermitage");
			manager.prefab_hospital = Plain("Hospital");
			manager.prefab_concertHall = Plain("ConcertHall");
			manager.prefab_hourglass = Plain("Hourglass");
			manager.prefab_iceboulder = Plain("Iceboulder");
			manager.prefab_martialarts = Plain("Martialarts");
			manager.prefab_offroad = Plain("Offroad");
			manager.prefab_pandastatue = Plain("Pandastatue");
			manager.prefab_redchest = Plain("Redchest");
			manager.prefab_support = Plain("Support");
			manager.prefab_shelter = Plain("Shelter");

			// Runs after prefab_obstacle is assigned, since it changes that prefab. It also sets
			// prefab_gremlin and prefab_chest.
			EnemyPrefabs(manager, atlas);

			manager.prefab_troll = MapPrefab<Troll>("Troll", atlas, TwoPoints).gameObject;
		}

		// A level object: its sprite, renderer, collider, click item and component T with work points under it.
		static T MapPrefab<T>(string name, tk2dSpriteCollectionData atlas, Vector2[] workPoints, Action<T> setup = null) where T : BaseObject
		{
			var go = Kit.Obj(name);
			// Map objects get a click collider of radius 60.
			var obj = MapObject<T>(go, atlas, 60f);
			go.AddComponent<HighlightingObject>();
			var mapObject = obj as BaseMapObject;
			// Only BaseMapObject types get real work points. Other BaseObject types keep just the
			// fake work point from MapObject.
			if (mapObject != null)
			{
				mapObject.workPoints = new List<WorkPoint>();
				for (int i = 0; i < workPoints.Length; i++)
				{
					// Each point is a child at its offset: TwoPoints gives WorkPoint1 at (-40,
					// -30) and WorkPoint2 at (40, -30).
					var point = Kit.Obj("WorkPoint" + (i + 1), go, workPoints[i].x, workPoints[i].y);
					mapObject.workPoints.Add(new WorkPoint { visualPoint = point.transform });
				}
			}
			// setup runs after the work points exist and before Kit.Fill and Engine.Prefab, so the
			// parts it adds are already on the object when it is registered.
			setup?.Invoke(obj);
			Kit.Fill(obj);
			Engine.Prefab(go);
			return obj;
		}

		// The components every clickable level object has.
		static T MapObject<T>(GameObject go, tk2dSpriteCollectionData atlas, float radius) where T : BaseObject
		{
			var sprite = go.AddComponent<tk2dSprite>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MeshCollider>().radius = radius;
			var item = go.AddComponent<tk2dUIItem>();
			// T is added after the sprite, renderer, collider and item that its fields then point
			// at.
			var obj = go.AddComponent<T>();
			obj.spriteObject = sprite;
			obj.objectsAtlas = atlas;
			obj.uiItem = item;
			// The fake work point is a separate child 30 units below the origin, apart from the
			// real work points.
			obj.fakeWorkPoint = new WorkPoint { visualPoint = Kit.Obj("FakeWorkPoint", go, 0f, -30f).transform };
			return obj;
		}

		// Levels 01..03 of a house kind; a house holds up to three workers, so it has three work points.
		static List<GameObject> Houses(string name, tk2dSpriteCollectionData atlas, ResourceType workerType)
		{
			var houses = new List<GameObject>();
			for (int level = 1; level <= 3; level++)
			{
				// The "00" format pads the level, so "House" and level 1 give "House01".
				houses.Add(MapPrefab<House>(name + level.ToString("00"), atlas, ThreePoints, house =>
				{
					house.workerType = workerType;
					// One icon per worker slot, three in all.
					house.iconUnit = new tk2dBaseSprite[3];
					for (int i = 0; i < house.iconUnit.Length; i++)
					{
						// The icons sit 50 above the house at x = -20, 0 and 20, for i = 0, 1 and
						// 2.
						house.iconUnit[i] = MeshSprite("IconUnit" + (i + 1), house.gameObject, -20f + 20f * i, 50f);
					}
					HouseParts(house);
				}).gameObject);
			}
			return houses;
		}

		// Levels 01..03 of a production building with its product.
		static List<GameObject> ProductionBuildings(string name, tk2dSpriteCollectionData atlas, ResourceType product)
		{
			var buildings = new List<GameObject>();
			for (int level = 1; level <= 3; level++)
			{
				var building = MapPrefab<ProductionBuilding>(name + level.ToString("00"), atlas, ThreePoints, ProductionParts);
				// product_type is set on the returned component, after MapPrefab has already run
				// Kit.Fill and registered the prefab.
				building.product_type = product;
				buildings.Add(building.gameObject);
			}
			return buildings;
		}

		#endregion

		#region Units

		// A worker with its tools, bag and resource icon; its clips call the effects of the work.
		static GameObject WorkerPrefab()
		{
			// Each work clip loops for 1 s and fires its effect event at 0.5 s. Stun has no event.
			// UnitPrefab adds idle and Run ahead of these.
			var worker = UnitPrefab<Worker, WorkerAnimationEvents>("Worker", ResourceType.Res_Worker,
				Clip("Hammer", 1f, true, 0.5f, "Spawn_AxeEffect"), Clip("Hammer_2", 1f, true, 0.5f, "Spawn_HummerEffect"),
				Clip("Pick", 1f, true, 0.5f, "Spawn_PickEffect"), Clip("take", 1f, true, 0.5f, "Spawn_TakeEffect"), Clip("Stun", 1f, true));
			// The tools and the bag are children of the model, not of the worker root.
			var model = worker.modelTransfrom.gameObject;
			worker.pick = Kit.Obj("Pick", model);
			worker.hammer = Kit.Obj("Hammer", model);
			worker.axe = Kit.Obj("Axe", model);
			// The bag starts inactive.
			worker.bag = Kit.Obj("Bag", model, false);
			// Each effect spawn point is the tool's own transform.
			worker.pickEffectTransform = worker.pick.transform;
			worker.hummerEffectTransform = worker.hammer.transform;
			worker.axeEffectTransform = worker.axe.transform;
			// The resource icon hangs 60 above the worker root, outside the model.
			var icon = Kit.Obj("ResourceIcon", worker.gameObject, 0f, 60f);
			worker.ico_res = icon.AddComponent<tk2dSprite>();
			return worker.gameObject;
		}

		// A unit: the model with its animator (idle, Run and the given clips) and its animation events, the shadow and the effects.
		// Units are not clicked: no sprite or click item.
		static T UnitPrefab<T, TEvents>(string name, ResourceType unitType, params AnimatorClip[] clips) where T : Unit where TEvents : MonoBehaviour
		{
			var go = Kit.Obj(name);
			var unit = go.AddComponent<T>();
			// unitType is the resource the unit counts as, such as Res_Worker for the worker.
			unit.unitType = unitType;
			var model = Kit.Obj("Model", go);
			// idle is always the first clip, so Model makes it the default state. Run comes
			// second.
			var all = new List<AnimatorClip> { Clip("idle", 1f, true), Clip("Run", 0.6f, true) };
			all.AddRange(clips);
			unit.animator = Model(unit.modelTransfrom = model.transform, all.ToArray());
			var events = model.AddComponent<TEvents>();
			// If TEvents has a public field named "target", it is pointed at the unit. Otherwise
			// GetField returns null and the ?. skips the call.
			typeof(TEvents).GetField("target")?.SetValue(events, unit);
			unit.modelShadow = Kit.Obj("Shadow", go);
			// The stun, speed boost and slow down effects all start inactive. Only the speed boost
			// gets a TrailRenderer.
			unit.effect_stun = Kit.Obj("EffectStun", go, false);
			unit.effect_speedBoost = Kit.Obj("EffectSpeedBoost", go, false);
			unit.effect_speedBoost.AddComponent<TrailRenderer>();
			unit.effect_slowDown = Kit.Obj("EffectSlowDown", go, false);
			Engine.Prefab(go);
			return unit;
		}

		// A clip of an animator state: its length, loop and events (method names spread over the clip).
		class AnimatorClip
		{
			public string state;
			public float length;
			public bool loop;
			public AnimationEvent[] events;
		}

		/// <summary>
		/// With no event names this gives an empty event array. loop defaults to false.
		/// </summary>
		static AnimatorClip Clip(string state, float length, bool loop = false, params string[] events)
		{
			var list = new AnimationEvent[events.Length];
			for (int i = 0; i < events.Length; i++)
			{
				// Events split the clip evenly. One event on a 1 s clip fires at 1 × 1 / 2 = 0.5
				// s, and two events on a 0.6 s clip fire at 0.2 s and 0.4 s.
				list[i] = new AnimationEvent(length * (i + 1) / (events.Length + 1), events[i]);
			}
			return new AnimatorClip { state = state, length = length, loop = loop, events = list };
		}

		/// <summary>
		/// This overload puts one event at an explicit time. A float fourth argument, as in
		/// Clip("Stun", ...) calls with 0.5f, selects it over the params form.
		/// </summary>
		static AnimatorClip Clip(string state, float length, bool loop, float eventTime, string eventName)
		{
			return new AnimatorClip { state = state, length = length, loop = loop, events = new[] { new AnimationEvent(eventTime, eventName) } };
		}

		// The animator on the model object (the first clip is the default state).
		static Animator Model(Transform model, params AnimatorClip[] clips)
		{
			// The animator goes on the model object, not on the unit root.
			var animator = model.gameObject.AddComponent<Animator>();
			foreach (var clip in clips)
			{
				// Clips are added in the given order.
				animator.AddClip(clip.state, clip.length, clip.loop, clip.events);
			}
			return animator;
		}

		#endregion

		#region Effects

		// EffectManager's prefabs, in the order of its list (EffectType).
		static void EffectPrefabs(EffectManager effects, tk2dSpriteCollectionData atlas)
		{
			// The finish effect uses its own component with a 2 s fireworks particle system. Most
			// of the others use DefaultEffect.
			var finish = EffectPrefab<EffectFinishLevel>("EffectFinishLevel");
			finish.particleSystems = new[] { Particles("Fireworks", finish.gameObject, 2f) };
			effects.effectFinishLevel = finish.gameObject;
			effects.effectBuildingEnd = DefaultEffect("EffectBuildingEnd", 1f);
			var levelUp = EffectPrefab<EffectBuildingLevelUp>("EffectBuildingLevelUp");
			levelUp.particleSys = Particles("Particles", levelUp.gameObject, 1f);
			effects.effectBuildingLevelUp = levelUp.gameObject;
			effects.effectBuildingLoop = DefaultEffect("EffectBuildingLoop", 1f);
			effects.effectStoneDestruction = DefaultEffect("EffectStoneDestruction", 0.5f);
			effects.effectWoodDestruction = DefaultEffect("EffectWoodDestruction", 0.5f);
			effects.effectWorkSpark = DefaultEffect("EffectWorkSpark", 0.5f);
			// Falling and rising resources share one builder and differ only in name.
			effects.effectFallDownResource = ResourceEffect("EffectFallDownResource", atlas);
			effects.effectFlyUpResurces = ResourceEffect("EffectFlyUpResources", atlas);
			// The resource group gets only its component: no particles or animations are set here.
			effects.effectResourceGroup = EffectPrefab<EffectResourcesGroup>("EffectResourceGroup").gameObject;
			effects.effectFarmGrow = DefaultEffect("EffectFarmGrow", 1f);

			var itemFly = EffectPrefab<EffectItemFly>("EffectItemFly");
			itemFly.starParticles = Particles("Stars", itemFly.gameObject, 1f);
			var item = Kit.Obj("Item", itemFly.gameObject);
			// The flying item is an Obstacle made with MapObject, not MapPrefab. It has a collider
			// of radius 0 and no real work points, so its list is set empty by hand.
			itemFly.obstacle = Kit.Fill(MapObject<Obstacle>(item, atlas, 0f));
			itemFly.obstacle.workPoints = new List<WorkPoint>();
			effects.effectItemFly = itemFly.gameObject;

			var seed = EffectPrefab<EffectSeed>("EffectSeed");
			// The seed sprite draws from the shared atlas.
			seed.seedAtlas = atlas;
			seed.seedSprite = Kit.Obj("Seed", seed.gameObject).AddComponent<tk2dSprite>();
			seed.starParticles = Particles("Stars", seed.gameObject, 1f);
			effects.effectSeed = seed.gameObject;
			effects.effectCommonMagic = DefaultEffect("EffectCommonMagic", 1f);
			effects.effectBoostAvailable = DefaultEffect("EffectBoostAvailable", 1f);
			effects.effectButterflies = DefaultEffect("EffectButterflies", 2f);
			effects.effectExplosion = DefaultEffect("EffectExplosion", 0.5f);
		}

		static T EffectPrefab<T>(string name) where T : EffectBase
		{
			var go = Kit.Obj(name);
			// The object is registered as a prefab before its component T is added.
			Engine.Prefab(go);
			return go.AddComponent<T>();
		}

		// An effect of one particle system that plays for the given time.
		static GameObject DefaultEffect(string name, float duration)
		{
			var effect = EffectPrefab<EffectDefault>(name);
			effect.particleSystems = new[] { Particles("Particles", effect.gameObject, duration) };
			// An empty array rather than null, so the animations field holds zero entries.
			effect.animations = new Animation[0];
			return effect.gameObject;
		}

		// A resource icon and amount that fly up or fall down.
		static GameObject ResourceEffect(string name, tk2dSpriteCollectionData atlas)
		{
			var effect = EffectPrefab<EffectResource>(name);
			effect.icon = Icon("Icon", effect.gameObject, atlas);
			effect.value = Kit.Text("Value", effect.gameObject);
			// No particles here, only the "Fly" animation made by Kit.Anim.
			effect.particleSystems = new ParticleSystem[0];
			effect.animations = new[] { Kit.Anim(effect.gameObject, "Fly") };
			return effect.gameObject;
		}

		static ParticleSystem Particles(string name, GameObject parent, float duration)
		{
			var particles = Kit.Obj(name, parent).AddComponent<ParticleSystem>();
			// duration sets how long each effect's particles run: 0.5 s, 1 s or 2 s in the calls
			// above.
			particles.duration = duration;
			// The particles do not start when the object wakes.
			particles.playOnAwake = false;
			return particles;
		}

		#endregion

		// A sprite object with its renderer.
		static tk2dSprite MeshSprite(string name, GameObject parent, float x, float y)
		{
			var go = Kit.Obj(name, parent, x, y);
			go.AddComponent<MeshRenderer>();
			return go.AddComponent<tk2dSprite>();
		}

		// A resource icon: its sprite (added with it) and renderer.
		static GameIconView Icon(string name, GameObject parent, tk2dSpriteCollectionData atlas)
		{
			var go = Kit.Obj(name, parent);
			var icon = go.AddComponent<GameIconView>();
			// GetComponent runs right after GameIconView is added, so the tk2dSprite has to be on
			// the object by then.
			icon.iconSprite = go.GetComponent<tk2dSprite>();
			go.AddComponent<MeshRenderer>();
			icon.iconsAtlas = atlas;
			return icon;
		}
	}
}
