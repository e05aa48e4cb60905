/*
 * Runs a repeating production cycle for a building. Update starts the playAnim coroutine whenever
 * ShouldProduce allows it, and the coroutine counts game time up to the production time.
 * OnProductionFinished then launches an item-fly effect, and when that effect ends OnItemFlyFinish
 * spawns the product as a child and stores it in product, which blocks the next cycle until
 * product is cleared. DeInit sets destroyed so that a cycle in flight ends without an effect or a
 * product. A current humorist doubles production speed and sets the product's reward multiplier to
 * 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class ProductionBuilding : BaseBuilding
	{
		public BaseObject product;
		public ResourceType product_type;


		protected bool isProductionAnimationPlaying = false;
		private Humorist m_CurrentHumorist;
		public Humorist CurrentHumorist
		{
			get { return m_CurrentHumorist; }
			set
			{
				m_CurrentHumorist = value;
				if (m_ActiveHumoristIcon)
				{
					m_ActiveHumoristIcon.SetActive(m_CurrentHumorist != null);
				}
			}
		}
		public GameObject m_HumoristIcon;
		public GameObject m_ActiveHumoristIcon;
		public float HumoristBoostScale { get { return m_CurrentHumorist == null ? 1.0f : 2.0f; } }

		public event Action productCreated_event;



		#region Init
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			isProductionAnimationPlaying = false;
			_canProduce = true;
		}

		private bool destroyed;
		private Coroutine _productionCoroutine;
		private bool _canProduce;
		public override bool DeInit(bool destroy = false, float destroyDelay = 0f) 
		{	
			destroyed = true;
			return base.DeInit(destroy, destroyDelay);
		}
		#endregion

		#region Logic

		/// <summary>
		/// Shows the humorist icon only when the building's available action is not an upgrade and
		/// some House has humorist workers or some BuildingArea is building a humorist house.
		/// </summary>
		private void Main()
		{
			if (m_HumoristIcon)
			{
				var availableAction = GameLogicManager.I.GetAvailableAction (this, true);
				m_HumoristIcon.SetActive (availableAction != ActionType.Act_Obj_Upgrade && HumoristExists());
			}
		}

		protected override void Update ()
		{
			base.Update ();
			if (ShouldProduce()) 
			{
				_productionCoroutine = StartCoroutine (playAnim());
			}
		}

		public void StopProduction()
		{
			if (_productionCoroutine == null)
				return;

			// This blocks new cycles in Update; isProductionAnimationPlaying stays true because
			// the stopped coroutine never reaches OnItemFlyFinish.
			_canProduce = false;

			if (workAnim != null)
				workAnim.Stop ();

			StopCoroutine (_productionCoroutine);
			Debug.Log ("StopProduction!!!!!!!!!!!!!!!");
		}

		public void ResumeProduction()
		{
			_canProduce = true;

			if (workAnim != null)
				workAnim.Play ();

			// Discards the stopped cycle and clears the flag so that the next Update starts a new
			// cycle, which counts from zero again.
			StopCoroutine (_productionCoroutine);
			isProductionAnimationPlaying = false;
			Debug.Log ("RESUME PRODUCTION!!!!!!!!!!!!!!!");
		}

		protected virtual bool ShouldProduce()
		{
			// A product still waiting on the building, a running cycle, paused game time or
			// stopped production each prevent a new cycle.
			return product == null  && !isProductionAnimationPlaying && AppTimer.Instance.gameTimeScale > 0 && _canProduce;
		}

        private bool HumoristExists()
        {
            var houses = FindObjectsOfType<House>();

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].workerType == ResourceType.Res_Humorist)
                {
                    return true;
                }
            }

            var buildings = FindObjectsOfType<BuildingArea>();

            for (int i = 0; i < buildings.Length; i++)
            {
                if (buildings[i].objToBuild == ObjectType.Obj_HumoristHouse01)
                {
                    return true;
                }
            }

            return false;
        }

		protected virtual IEnumerator playAnim()
		{
			isProductionAnimationPlaying = true;
			//Находим время продукции
			int time = GetProductionTime();
			// A production time of 0 falls back to 12.
			if (time == 0)
				time = 12;
			
			if (workAnim != null) 
			{
				workAnim.Play ();
			}

			float passedTime = 0;
			// Time counts at the humorist rate only once all workers have arrived; with a time of
			// 12 and a humorist present, the cycle takes 6 seconds of game time, and 12 without
			// one.
			while (passedTime < time) 
			{
				if (!IsAllWorkersArrived)
				{
					passedTime += AppTimer.I.gameDTime;
				}
				else
				{
					passedTime += AppTimer.I.gameDTime * HumoristBoostScale;
				}
				yield return true;

				// Restarts the work animation whenever none of its cycle parts is still playing,
				// so it loops for the whole cycle.
				if (workAnim != null) 
				{
					if (!workAnim.cycleParts.Any(a => a.isPlaying))
					{
						workAnim.Play();
					}
				}
			}

			//Add item
			OnProductionFinished ();
		}

		protected virtual int GetProductionTime ()
		{
			return ObjectsDataManager.I.GetProductionTime (ObjectType);
		}

		[ContextMenu("PRODUCE")]
		protected virtual void OnProductionFinished ()
		{	
			if (workAnim != null) 
			{
				workAnim.StopImmediately();
			}
			
			ObjectType resType = GetResType ();
			AudioManager.I.PlaySound (GetAudioClipId ());
			Vector3 pos;
			// A spawn point with any non-zero component is used as an offset from the building; an
			// all-zero one means a random work point is used instead.
			if (!Mathf.Approximately(spawnPoint.x, 0) || !Mathf.Approximately(spawnPoint.y, 0) || !Mathf.Approximately(spawnPoint.z, 0))
			{
				pos = transform.position + spawnPoint;
			}
			else
			{
				pos = workPoints.RandomElement().visualPoint.position;
			}
			pos.z -= 20;

			//Не создавать эффект в случае уничтожения объекта (фабрика сломана во время производства) Баг 915
			if (destroyed)
				return;

			var effItemFly = EffectManager.I.CreateEffect(EffectType.kEffect_ItemFly, pos, null, false).gameObject.GetComponent<EffectItemFly>();
			effItemFly.OnFinishEffect += () => OnItemFlyFinish (resType);
			effItemFly.Play (transform.position, pos, resType);

			if (productCreated_event != null)
				productCreated_event();
		}

		protected virtual ObjectType GetResType ()
		{
			// Converts by name, so each ResourceType used as product_type needs an ObjectType
			// member with the same name, or Enum.Parse throws ArgumentException.
			return (ObjectType)Enum.Parse(typeof(ObjectType), product_type.ToString ());
		}

		protected virtual void OnItemFlyFinish (ObjectType type)
		{
			if (destroyed)
				return;

			ObjectType objectTypeToSpawn = type;
			GameObject prefab = ObjectsManager.I.GetPrefab (objectTypeToSpawn);
			//Клонируем
			Vector3 pos;
			if (!Mathf.Approximately(spawnPoint.x, 0) || !Mathf.Approximately(spawnPoint.y, 0) || !Mathf.Approximately(spawnPoint.z, 0))
			{
				pos = transform.position + spawnPoint;
			}
			else
			{
				pos = workPoints.RandomElement().visualPoint.position;
			}
			pos.z -= 9.5f;
			GameObject go = Instantiate (prefab, pos, Quaternion.identity) as GameObject;
			go.transform.parent = this.transform;
			product = go.GetComponent<BaseObject> ();
			// Gives the product a non-negative ID taken from the instance's hash code.
			product.ObjectID = Mathf.Abs (go.GetHashCode ());
			product.ObjectPathPoint = ObjectPathPoint;
			product.Init (objectTypeToSpawn);

			if (m_CurrentHumorist != null)
			{
				product.RewardMultiplier = 2;
			}

			(product as Obstacle).creator = this.ObjectType;
			ObjectsManager.I.objectsList.Add (product);
			// Clearing the flag here, with product now set, keeps ShouldProduce false until the
			// product is removed.
			isProductionAnimationPlaying = false;
		}

		protected virtual AudioClipId GetAudioClipId ()
		{
			switch (product_type) 
			{
			case ResourceType.Res_Food:
				return AudioClipId.sound_produce_food;
			case ResourceType.Res_Wood:
				return AudioClipId.sound_produce_wood;

			case ResourceType.Res_Stone:
				return AudioClipId.sound_produce_stone;

			case ResourceType.Res_Gem:
				return AudioClipId.sound_produce_crystal;

			default:
				return AudioClipId.music_main_menu;
			}
		}
		#endregion
	}
}
