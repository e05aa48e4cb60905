/*
 * Starts the tree dead, with its flowers hidden. Restore plays leaf particles, waits 0.6 seconds,
 * then swaps in the garden sprite and shows the flowers and one particle object. Each frame, the
 * flower sprite is asked to refresh its colours.
 */
namespace TimeManagerEngine
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	[ExecuteInEditMode]
	public class DeadTree : BaseMapObject
	{
		public bool isRestored;
		public tk2dSprite sprite_flowers;
		public ParticleSystem leafParticles;
		[SerializeField]
        private List<GameObject> _particles;
        public override void Init(ObjectType objType)
		{
			base.Init(objType);

			isRestored = false;
			sprite_flowers.GetComponent<Renderer>().enabled = false;
		}

        public void Restore() {
            StartCoroutine(IE_Restoring());
        }

        protected override void Update() {
            base.Update();

			if(sprite_flowers != null)
			{
				sprite_flowers.SendMessage("UpdateColors", SendMessageOptions.DontRequireReceiver);
			}
        }

		IEnumerator IE_Restoring()
		{
			this.leafParticles.Play();
			yield return new WaitForSeconds(.6f);
			this.isRestored = true;
            spriteObject.SetSprite(objectsAtlas, "garden_tress_" + additionalInfo_2);
			// additionalInfo_2 is one-based here: a value of 1 activates the first entry of
			// _particles.
			_particles[additionalInfo_2 - 1].SetActive(true);
            sprite_flowers.GetComponent<Renderer>().enabled = true;
		}
	}
}
