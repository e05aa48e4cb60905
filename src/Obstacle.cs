/*
 * Configures an obstacle in Init by checking in turn whether it is IsEpickBuilding, fern, kraken
 * or waterlily, and each matching branch adds its own child objects or components. A fern replaces
 * the obstacle's own renderer with a spawned fern prefab, whose animator holds the opened state.
 * FernOpened sets that state, turns off the collider and runs FernIdle, which shows the
 * butterflies and after 0.7 seconds hides the path blocker and deactivates the whole obstacle.
 * IsOpened reads the same animator flag and reports false for obstacles without a fern.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Obstacle : BaseMapObject
	{
		public Renderer renderer_pathBlocker;
		private const string kIsOpenedBoolName = "IsOpened";
		private bool withKraken = false;
		public bool WithKraken { get { return withKraken; } }
		private Animator fernAnimator;

		[HideInInspector]
		public ObjectType creator;

		#region Init
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.ForceCreateCollider();

			if (IsEpickBuilding)
			{
				EpicBuildingsController.Instance.Init(objType);
				this._epicBuilding = gameObject.AddComponent<EpicBuilding>();
				_epicBuilding.Init(this);

				var extraObject = EpicBuildingsController.Instance.GetAdditionalGameObject(objType);

				if (extraObject != null) 
				{
					Instantiate(extraObject, transform);
				}

				// Each work point is shifted 40 along x and -40 along y per index, so point 0 sits
				// at newWorkPoint and point 1 sits 40 right of it and 40 below it.
				for (int wp = 0; wp < workPoints.Count; wp++)
				{
					//Карта заточена под все, кроме Fire Tower'а, т.к. у него 2 рабочих точки, и нужно добавить смещения по координатам.
					workPoints[wp].visualPoint.localPosition = new Vector3 (newWorkPoint.x + wp * 40, newWorkPoint.y - wp * 40, newWorkPoint.z);
				}

			}

			if (IsFern)
			{
				renderer_pathBlocker.gameObject.SetActive(false);

				Transform fern = (Instantiate(ObjectsManager.I.prefab_fern) as GameObject).transform;
				fern.parent = transform;
				fern.localPosition = new Vector3(0,0,20f);
				fern.name = "fern";

				var mr = GetComponent<Renderer>();
				mr.enabled = false;

				fernAnimator = fern.gameObject.GetComponent<Sleepyhead>().animator;

				var idleParticlesObject = fern.Find("IdleParticles");
				if (idleParticlesObject)
				{
					var idleParticles = idleParticlesObject.GetComponent<ParticleSystem>();
					if (idleParticles)
					{
						// additionalInfo_1 sets the particle start rotation in radians: 1 gives
						// -30 degrees, 2 gives 0 and 3 gives 15, while any other value keeps the
						// prefab's setting.
						switch (additionalInfo_1)
						{
							case 1:
								idleParticles.startRotation = -Mathf.PI/6f;
								break;
							case 2:
								idleParticles.startRotation = 0;
								break;
							case 3:
								idleParticles.startRotation = Mathf.PI/12f;
								break;
						}
					}
				}
			}

			if (IsKraken)
			{
				Transform tempKraken = (Instantiate(ObjectsManager.I.prefab_kraken) as GameObject).transform;
				tempKraken.parent = transform;
				tempKraken.name = "kraken";
				tempKraken.localPosition = new Vector3(0,0,0);
			}

			if (IsWaterlily)
			{
				
				tk2dSpriteAnimator animator = gameObject.AddComponent<tk2dSpriteAnimator>();
				animator.Library = AnimationsLibsManager.I.GetSpriteAnimationForObj(this);
				animator.playAutomatically = false;
				// additionalInfo_1 equal to 1 marks a waterlily carrying a kraken, and in that
				// case its own mesh renderer is hidden.
				withKraken = additionalInfo_1 == 1;
				var mr = GetComponent<MeshRenderer>();
				mr.enabled = !WithKraken;
			}
		}

		public bool IsOpened { 
			get {
				if (fernAnimator == null) 
				{
					return false;
				}
				
				return fernAnimator.GetBool(kIsOpenedBoolName);	
			}
		}

		/// <summary>
		/// Requires a fern obstacle, since fernAnimator is only assigned in the fern branch of
		/// Init.
		/// </summary>
		public void FernOpened()
		{
			fernAnimator.SetBool (kIsOpenedBoolName, true);
			GetComponent<MeshCollider>().enabled = false;
			StartCoroutine(FernIdle());
		}

		private IEnumerator FernIdle()
		{
			foreach (Transform child in fernAnimator.gameObject.transform)
			{
				if (child.gameObject.name == "effButterflies")
				{
					child.gameObject.SetActive(true);
				}
			}

			yield return new WaitForSeconds(0.7f);

			renderer_pathBlocker.gameObject.SetActive (false);
			gameObject.SetActive(false);
		}
		#endregion

		#region Logic
		private EpicBuilding _epicBuilding;
		public EpicBuilding EpicBuilding {
			get 
			{
				return _epicBuilding;
			}
		}
		#endregion
	}
}
