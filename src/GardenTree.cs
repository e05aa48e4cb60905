/*
 * A garden plot that grows from bed to sprout to tree; SetState swaps the sprite for each stage
 * and rebuilds the collider to match it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class GardenTree : BaseMapObject
	{
		public enum State {bed, sprout, tree}

		#region Variables
		public State state;
		public int treeNum;
		public GameObject bed;
		[SerializeField]
		private tk2dSpriteCollectionData _flowersAtlas;
		[SerializeField]
		private tk2dSprite _flowers;
		[SerializeField]
		private List<GameObject> _particles;
		#endregion

		#region Init
		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			SetState(State.bed);
		}

		/// <summary>
		/// treeNum must be set before the tree stage is entered, because that stage builds sprite
		/// names from it.
		/// </summary>
		public void SetState(State newState)
		{
			state = newState;

			// The bed object shows only in the sprout and tree stages.
			bed.gameObject.SetActive(state != State.bed);

			switch (state)
			{
				case State.bed:
					spriteObject.SetSprite(objectsAtlas, "garden_bed_2");
					break;
				case State.sprout:
					spriteObject.SetSprite(objectsAtlas, "garden_sprout");
					break;
				case State.tree:
					// With treeNum 2 this picks "garden_tress_2", "flowers_02" and _particles[1],
					// so treeNum is 1-based and cannot exceed the particle list count.
					spriteObject.SetSprite(objectsAtlas, "garden_tress_" + treeNum);
					_flowers.GetComponent<MeshRenderer>().enabled = true;
					_flowers.SetSprite(_flowersAtlas, "flowers_0" + treeNum);
					_particles[treeNum - 1].SetActive(true);
					break;
			}
			spriteObject.ForceCreateCollider();
		}
		#endregion
		#region Logic

		#endregion

	}
}
