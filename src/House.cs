/*
 * A house that adds its level's worth of one worker resource to the player and keeps a matching
 * pool of units. Init picks the worker type and grants the resource. InitWorkers then fills the
 * pool, and must run after Init because it reads workerType. SendWorker and
 * HandleWorkerReturnedHome move units out and back while keeping the at-home animation and icons
 * in step. DeInit takes the resource back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class House : BaseBuilding
	{
		#region VARIABLES

		[Header("House Fields")]
		public List<Unit> workers = new List<Unit>();
		public BuildingAnimation anim_workerAtHome;
		public ResourceType workerType;
		public tk2dBaseSprite[] iconUnit;

		#region Properties

		public bool haveFreeWorkers { get { return freeWorkersCount > 0; } }
		/// <summary>
		/// Level is the capacity, so with level 3 and one busy unit this gives 2.
		/// </summary>
		public int freeWorkersCount { get { return level - workers.Count(a => !a.IsFree); } }
		public int workersCount { get { return level; } }
		public int workersAtHomeCount { get { return workers.Count(a => a.isAtHome); } }

		#endregion

		#endregion

		#region INIT
		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			if (anim_workerAtHome != null)
			{
				anim_workerAtHome.Play();
			}

			// The matching branch in DeInit removes the same amount, provided level has not
			// changed in between.
			var resources = new ResourcesAmount();
			if (IsHouse)
			{
				resources.worker = level;
				workerType = ResourceType.Res_Worker;
			}
			else if (IsFiremanHouse)
			{
				resources.fireman = level;
				workerType = ResourceType.Res_Fireman;
			}
			else if (IsWizardHouse)
			{
				resources.wizard = level;
				workerType = ResourceType.Res_Wizard;
			}
			else if (IsHumoristHouse)
			{
				resources.humorist = level;
				workerType = ResourceType.Res_Humorist;
			}

			Player.I.AddResources(resources, null);
		}

		/// <summary>
		/// Units taken from fromHouse are reassigned to this house and type, then new units are
		/// spawned until the pool reaches level.
		/// </summary>
		public void InitWorkers (House fromHouse = null)
		{
			workers = new List<Unit> ();
			if (fromHouse != null)
			{
				workers.AddRange (fromHouse.workers);
			}
			
			for (int w = 0; w < workers.Count; w++)
			{
				workers[w].objectHouse = this;
				workers[w].unitType = workerType;
			}

			// Starts from the count already held, so only the shortfall is instantiated.
			for (int w = workers.Count; w < level; w++) 
			{
				GameObject workerPrefab = ObjectsManager.I.prefab_worker;
				
				if (IsWizardHouse)
				{
					workerPrefab = ObjectsManager.I.prefab_wizard;
				} 
				else if (IsFiremanHouse) 
				{
					workerPrefab = ObjectsManager.I.prefab_fireman;
				} 
				else if (IsHumoristHouse) 
				{
					workerPrefab = ObjectsManager.I.prefab_humorist;
				}

				GameObject go = Instantiate(workerPrefab) as GameObject;
				// New units are placed at the house's path point on the workers' layer, hidden and
				// marked at home until SendWorker brings them out.
				go.transform.position = (ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer);
				Unit worker = go.GetComponent<Unit>();
				worker.objectHouse = this;
				worker.unitType = workerType;
				workers.Add(worker);
				go.gameObject.SetActive(false);
				worker.isAtHome = true;
				worker.ObjectPathPoint = ObjectPathPoint;
			}
		}

		#endregion INIT

		#region UPGRADE

		public override bool DeInit(bool destroy = false, float destroyDelay = 0f) 
		{
			ResourcesAmount resources = new ResourcesAmount();

			if (IsHouse)
			{
				resources.worker = level;
			} 
			else if (IsFiremanHouse)
			{
				resources.fireman = level;
			}
			else if (IsWizardHouse)
			{
				resources.wizard = level;
			}
			else if (IsHumoristHouse)
			{
				resources.humorist = level;
			}

			Player.I.DecreaseResources(resources, null);

			return base.DeInit(destroy, destroyDelay);
		}

		#endregion UPGRADE

		#region Logic

		/// <summary>
		/// Takes the first free unit in list order.
		/// </summary>
		public Unit SendWorker(BaseObject objToWork, ActionType action )
		{
			var worker = workers.FirstOrDefault(a => a.IsFree);
			// A hidden unit or one without a path point starts from this house's path point.
			if (worker.ObjectPathPoint == null || !worker.gameObject.activeSelf)
				worker.ObjectPathPoint = this.ObjectPathPoint;
			worker.gameObject.SetActive (true);
			worker.currentAction = action;
			worker.StartRunToWorkObject (objToWork);
			worker.isAtHome = false;

			if (anim_workerAtHome != null)
			{
				// The at-home animation stops only once no free unit is left.
				if (freeWorkersCount == 0)
				{
					anim_workerAtHome.Stop();
				}
			}

			UpdateUnitIcons();

			return worker;
		}

		public void HandleWorkerReturnedHome (Unit worker)
		{
			if (anim_workerAtHome != null)
			{
				anim_workerAtHome.Play();
			}

			worker.isAtHome = true;
			UpdateUnitIcons ();
		}

		/// <summary>
		/// Shows as many leading icons as there are units at home: with 4 icons and 2 at home,
		/// icons 0 and 1 show.
		/// </summary>
		private void UpdateUnitIcons ()
		{
			for (int i = 0; i < iconUnit.Length; i++)
			{
				if (i < workersAtHomeCount)
				{
					iconUnit[i].GetComponent<Renderer>().enabled = true;
				}
				else
				{
					iconUnit[i].GetComponent<Renderer>().enabled = false;
				}
			}
		}

		#endregion Logic
	}
}
