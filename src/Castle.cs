/*
 * Shows an unrestored castle as idle particles with its sprite hidden. Restore brings the sprite
 * back, swaps in the other particles and starts an endless fade of the sprite's alpha.
 */
namespace TimeManagerEngine
{
	using System.Collections;
	using UnityEngine;

	public class Castle : BaseBuilding
	{
        public GameObject Idle_Particles;
        public GameObject Dead_Particles;

        [HideInInspector]
		public bool isRestore = false;

		public override void Init (ObjectType objType)
		{
            base.Init(objType);

            spriteObject.ForceCreateCollider();
			// The collider is built before the renderer is hidden, so the hidden castle can still
			// be clicked.
			spriteObject.GetComponent<Renderer>().enabled = false;
			this.Idle_Particles.SetActive(true);
            this.Dead_Particles.SetActive(false);
		}

		public void Restore()
        {
			spriteObject.GetComponent<Renderer>().enabled = true;
            this.Idle_Particles.SetActive(false);
            this.Dead_Particles.SetActive(true);
            StartCoroutine(CastleAnimation());
			isRestore = true;
        }

		IEnumerator CastleAnimation()
		{
			Color startColor = spriteObject.color;

			while (true)
			{
				// PingPong on Time.time moves alpha from 0 up to 1 and back over each 2 seconds.
				// The starting RGB stays the same.
				spriteObject.color = new Color(startColor.r, startColor.g, startColor.b, Mathf.PingPong(Time.time, 1));

				yield return null;
			}
		}
    }
}
