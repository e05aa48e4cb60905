using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		#region Firemen, wizards and humorists

		// The units other than the worker, and the objects they work on: wells, garden trees, the kraken, the fern's mammoth, the sleepyhead.
		static void UnitPrefabs(ObjectsManager manager, tk2dSpriteCollectionData atlas)
		{
			manager.prefab_fireman = FiremanPrefab();
			manager.prefab_wizard = WizardPrefab();
			manager.prefab_humorist = HumoristPrefab();

			manager.prefab_waterColumn = WaterColumnPrefab(atlas);
			manager.prefab_gardenTree = GardenTreePrefab(atlas);
			manager.prefab_kraken = KrakenPrefab(atlas);
			manager.prefab_fern = FernPrefab(atlas);
			manager.prefab_sleepyhead = SleepyheadPrefab("Sleepyhead", atlas).gameObject;
		}

		// A fireman: rings at the well while the bucket fills ("honk": its end comes after the fetch, so it never fires there),
		// "hit" drives off or opens what is in the way, "throw" waters a sprout. Clips play at 1.75 times their length.
		static GameObject FiremanPrefab()
		{
			var fireman = UnitPrefab<Fireman, FiremanAnimationEvents>("Fireman", ResourceType.Res_Fireman,
				Clip("honk", 1.5f, false, 1.45f, "OnHonkCompleted"),
				EventsClip("hit", 3.5f, new AnimationEvent(1f, "OnHitStarted"), new AnimationEvent(3.4f, "OnHitCompleted")),
				Clip("throw", 1.75f, false, 1.7f, "OnThrowCompleted"));
			fireman.bucket = Kit.Obj("Bucket", fireman.modelTransfrom.gameObject, false);
			return fireman.gameObject;
		}

		// A wizard: "druidCast" is stretched to the action's config time; the effect comes at 60 % of it, the end just before it.
		static GameObject WizardPrefab()
		{
			var wizard = UnitPrefab<Wizard, WizardAnimationEvents>("Wizard", ResourceType.Res_Wizard,
				EventsClip("druidCast", 2f, new AnimationEvent(1.2f, "SpawnCastEffect"), new AnimationEvent(1.9f, "CastEffectEnded")));
			wizard.castClip = new AnimationClip { name = "druidCast", length = 2f };
			wizard.effect_cast = Particles("EffectCast", wizard.gameObject, 1f);
			wizard.effect_cast.gameObject.SetActive(false);
			return wizard.gameObject;
		}

		// A humorist with the trigger that tells a production building he is there (off the model, which hides while he works).
		static GameObject HumoristPrefab()
		{
			var humorist = UnitPrefab<Humorist, HumoristAnimationEvents>("Humorist", ResourceType.Res_Humorist,
				Clip("Work", 1f, true, "StunObject", "StunAnimFinished"));
			var trigger = Kit.Obj("Collider", humorist.gameObject);
			var collider = trigger.AddComponent<SphereCollider>();
			collider.isTrigger = true;
			collider.radius = 20f;
			trigger.AddComponent<HumoristCollider>().m_UnitReference = humorist;
			return humorist.gameObject;
		}

		static AnimatorClip EventsClip(string state, float length, params AnimationEvent[] events)
		{
			return new AnimatorClip { state = state, length = length, loop = false, events = events };
		}

		#endregion

		#region Objects they work on

		// A well: its animator turns "repaired"; work point 1 is where the bucket is filled, 3 to 5 are the queue.
		static GameObject WaterColumnPrefab(tk2dSpriteCollectionData atlas)
		{
			var points = new[] { new Vector2(0f, -25f), new Vector2(50f, -30f), new Vector2(-50f, -45f), new Vector2(-90f, -60f), new Vector2(-130f, -75f) };
			return MapPrefab<WaterColumn>("WaterColumn", atlas, points, well =>
			{
				var animator = well.gameObject.AddComponent<Animator>();
				animator.AddClip("broken", 1f, true);
				animator.AddClip("repaired", 1f, true);
				animator.AddTransition("repaired", "repaired");
				Kit.Set(well, "_animator", animator);
				well.bucket = Kit.Obj("Bucket", well.gameObject, false);
			}).gameObject;
		}

		// A seedbed: the bed under the sprout, the flowers and one particle effect per grown tree (trees 1 to 5).
		static GameObject GardenTreePrefab(tk2dSpriteCollectionData atlas)
		{
			return MapPrefab<GardenTree>("GardenTree", atlas, TwoPoints, tree =>
			{
				tree.bed = Kit.Obj("Bed", tree.gameObject, false);
				var flowers = Kit.Obj("Flowers", tree.gameObject);
				flowers.AddComponent<MeshRenderer>().enabled = false;
				Kit.Set(tree, "_flowers", flowers.AddComponent<tk2dSprite>());
				Kit.Set(tree, "_flowersAtlas", atlas);
				var particles = new List<GameObject>();
				for (int i = 1; i <= 5; i++)
				{
					particles.Add(Kit.Obj("Particles" + i, tree.gameObject, false));
				}
				Kit.Set(tree, "_particles", particles);
			}).gameObject;
		}

		// The kraken: its model dies and hides, then the bridge under it shows.
		static GameObject KrakenPrefab(tk2dSpriteCollectionData atlas)
		{
			return MapPrefab<Kraken>("Kraken", atlas, TwoPoints, kraken =>
			{
				var model = Kit.Obj("Model", kraken.gameObject);
				Kit.Set(kraken, "_animator", Model(model.transform, Clip("idle", 2f, true), Clip("Death", 1.5f)));
				var bridge = Kit.Obj("Bridge", kraken.gameObject).AddComponent<MeshRenderer>();
				bridge.enabled = false;
				Kit.Set(kraken, "render", bridge);
			}).gameObject;
		}

		// What Obstacle puts over a fern: the mammoth (a sleepyhead, so catching it counts as one) with the fern's "open" state,
		// its idle particles and the butterflies that come when it opens. The fern obstacle under it takes the clicks.
		static GameObject FernPrefab(tk2dSpriteCollectionData atlas)
		{
			var fern = SleepyheadPrefab("Fern", atlas);
			fern.uiItem.enabled = false;
			fern.GetComponent<Collider>().enabled = false;
			fern.animator.AddClip("open", 0.7f);
			fern.animator.AddTransition("IsOpened", "open");
			Kit.Set(fern, "objectType", ObjectType.Obst_Slepyhead);
			Kit.Obj("IdleParticles", fern.gameObject).AddComponent<ParticleSystem>();
			Kit.Obj("effButterflies", fern.animator.gameObject, false).AddComponent<ParticleSystem>();
			return fern.gameObject;
		}

		// A sleepyhead: its model turns to the spawn point; caught, its grid shows.
		static Sleepyhead SleepyheadPrefab(string name, tk2dSpriteCollectionData atlas)
		{
			return MapPrefab<Sleepyhead>(name, atlas, TwoPoints, sleepyhead =>
			{
				sleepyhead.modelPivot = Kit.Obj("ModelPivot", sleepyhead.gameObject).transform;
				sleepyhead.animator = Model(sleepyhead.modelPivot, Clip("idle", 2f, true), Clip("catch", 0.5f), Clip("death", 1f));
				sleepyhead.animator.AddTransition("Catch", "catch");
				sleepyhead.animator.AddTransition("Death", "death");
				Kit.Set(sleepyhead, "_grid", Kit.Obj("Grid", sleepyhead.gameObject, false));
			});
		}

		#endregion
	}
}
