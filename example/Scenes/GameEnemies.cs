using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		#region Enemies

		// The gremlin and the chest that EnemyManager puts on their paths.
		static void EnemyPrefabs(ObjectsManager manager, tk2dSpriteCollectionData atlas)
		{
			// Resources lying on the map meet the gremlin's 2D trigger.
			manager.prefab_obstacle.AddComponent<CircleCollider2D>().radius = 30f;

			var gremlin = EnemyPrefab<Gremlin>("Gremlin", atlas, Clip("Idle", 1f, true), Clip("Run", 0.6f, true),
				Clip("PickUp", 1f, false, "PickUpResource"), Clip("ReturnToSpawn", 0.6f, true));
			gremlin.modelTransfrom.gameObject.AddComponent<GremlinAnimationEvents>().m_TargetUnit = gremlin;
			var trigger = Kit.Obj("Trigger", gremlin.gameObject);
			var circle = trigger.AddComponent<CircleCollider2D>();
			circle.radius = 30f;
			circle.isTrigger = true;
			gremlin.aCollider = trigger.AddComponent<GremlinCollider>();
			gremlin.aCollider.m_TargetUnit = gremlin;
			gremlin.m_ResourceIcon = MeshSprite("ResourceIcon", gremlin.gameObject, 0f, 60f);
			manager.prefab_gremlin = gremlin.gameObject;

			// A click blinks the chest; the third one plays Dead, whose event kills it.
			var chest = EnemyPrefab<Chest>("Chest", atlas, Clip("idle", 1f, true), Clip("Run", 0.6f, true),
				Clip("Blink", 0.2f), Clip("Dead", 0.6f, false, 0.1f, "DeadEvent"));
			chest.animator.AddTransition("Blink", "Blink");
			chest.animator.AddTransition("Dead", "Dead");
			Kit.Set(chest.modelTransfrom.gameObject.AddComponent<ChestAnimationEvents>(), "m_Target", chest);
			manager.prefab_chest = chest.gameObject;
		}

		// An enemy: its sprite, voice, model with the animator, shadow and fake work point; the click item
		// sits on a child, as the enemy hides it when it runs off.
		static T EnemyPrefab<T>(string name, tk2dSpriteCollectionData atlas, params AnimatorClip[] clips) where T : BaseMoveableObject
		{
			var go = Kit.Obj(name);
			var enemy = go.AddComponent<T>();
			enemy.spriteObject = go.AddComponent<tk2dSprite>();
			go.AddComponent<MeshRenderer>();
			enemy.objectsAtlas = atlas;
			go.AddComponent<AudioSource>().clip = Kit.Audio(name.ToLowerInvariant() + "_voice", 2f);
			var click = Kit.Obj("Click", go);
			click.AddComponent<MeshCollider>().radius = 40f;
			enemy.uiItem = click.AddComponent<tk2dUIItem>();
			enemy.animator = Model(enemy.modelTransfrom = Kit.Obj("Model", go).transform, clips);
			enemy.modelShadow = Kit.Obj("Shadow", go);
			enemy.fakeWorkPoint = new WorkPoint { visualPoint = Kit.Obj("FakeWorkPoint", go, 0f, -30f).transform };
			Kit.Fill(enemy);
			Engine.Prefab(go);
			return enemy;
		}

		#endregion
	}
}
