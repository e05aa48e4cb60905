/*
 * Holds the player's actions in a queue and keeps a second list of actions under way. After each
 * AddAction and every frame, StartQueuedActions works on the head. Heads whose target is gone or
 * busy are dropped, and the first head that cannot start ends the pass, so later actions wait
 * behind it. Starting an action charges its non-worker cost, marks the target busy and sends
 * workers from the nearest houses. When an action's last worker finishes, the target is freed
 * unless another action under way still holds it.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	// The player's actions in click order: the head starts once its resources, a way and free workers are there
	public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
	{
		public class QueuedAction
		{
			public ActionType action;
			public BaseObject target;
			public List<Unit> workers = new List<Unit>();

			public QueuedAction(ActionType action, BaseObject target)
			{
				this.action = action;
				this.target = target;
			}

			public bool Is(ActionType otherAction, BaseObject otherTarget)
			{
				// Matches on both the action and the same target instance by reference, so two
				// actions on one object stay distinct.
				return action == otherAction && ReferenceEquals(target, otherTarget);
			}
		}

		private readonly List<QueuedAction> queue = new List<QueuedAction>();
		private readonly List<QueuedAction> inProgress = new List<QueuedAction>();

		public List<QueuedAction> actionsQueue { get { return queue; } }
		public List<QueuedAction> actionsInProgress { get { return inProgress; } }

		#region Public methods

		public void AddAction(ActionType action, BaseObject target)
		{
			queue.Add(new QueuedAction(action, target));
			StartQueuedActions();
		}

		// Dequeues the action; one already under way is forgotten
		public void RemoveAction(ActionType action, BaseObject target)
		{
			// Every matching entry is removed, including duplicates.
			queue.RemoveAll(a => a.Is(action, target));

			// The target is released only if an action under way was removed. ReleaseTarget still
			// keeps it busy while another action under way targets it.
			if (inProgress.RemoveAll(a => a.Is(action, target)) > 0)
			{
				ReleaseTarget(target);
			}
		}

		public void WorkerArrived(Unit worker, ActionType action, BaseObject target)
		{
			QueuedAction queuedAction = inProgress.FirstOrDefault(a => a.Is(action, target));
			// TryStart has already added the workers it sent, so arrival by one of those is a
			// no-op. Only a worker not yet listed is added.
			if (queuedAction != null && !queuedAction.workers.Contains(worker))
			{
				queuedAction.workers.Add(worker);
			}
		}

		// The action ends when the last of its workers is done
		public void WorkerFinishedWork(Unit worker, ActionType action, BaseObject target)
		{
			QueuedAction queuedAction = inProgress.FirstOrDefault(a => a.Is(action, target));
			if (queuedAction == null)
			{
				return;
			}

			queuedAction.workers.Remove(worker);
			// Other workers are still on the action, so it stays under way.
			if (queuedAction.workers.Count > 0)
			{
				return;
			}

			inProgress.Remove(queuedAction);
			ReleaseTarget(target);
		}

		#endregion

		#region Private methods

		private void Update()
		{
			StartQueuedActions();
		}

		private void StartQueuedActions()
		{
			while (queue.Count > 0)
			{
				QueuedAction head = queue[0];

				// Its object is gone or already being worked on
				if (head.target == null || head.target.currentAction_passive != ActionType.Act_None)
				{
					queue.RemoveAt(0);
					continue;
				}

				// The head blocks the queue. When it lacks resources, a way or workers, nothing
				// behind it starts, and it is retried on the next Update.
				if (!TryStart(head))
				{
					return;
				}
			}
		}

		private bool TryStart(QueuedAction queuedAction)
		{
			BaseObject target = queuedAction.target;
			ResourcesAmount cost = GameLogicManager.I.GetResourcesAmountForAction(queuedAction.action, target);
			// The full cost is checked here. Only the non-worker part is charged later.
			if (!Player.I.ResourcesHave.IsEnoughResources(cost))
			{
				return false;
			}

			// Every action needs at least one worker
			ResourcesAmount neededWorkers = new ResourcesAmount(cost).ResetAllButWorkers();
			if (!neededWorkers.haveWorkers)
			{
				neededWorkers.worker = 1;
			}

			// Null means some worker kind could not be covered. Nothing has been charged or moved
			// yet, so the head stays queued.
			Dictionary<House, int> senders = FindSenders(target, neededWorkers);
			if (senders == null)
			{
				return false;
			}

			// The action moves to the in-progress list before anything is charged or sent, and it
			// then leaves the queue.
			queue.Remove(queuedAction);
			inProgress.Add(queuedAction);

			ResourcesAmount price = new ResourcesAmount(cost).ResetWorkers();
			if (price.haveResources)
			{
				Player.I.DecreaseResources(price, target);
			}

			// The total across houses becomes the map object's needed workers: two workers from
			// one house and one from another gives 3.
			int workersCount = 0;
			foreach (int count in senders.Values)
			{
				workersCount += count;
			}

			target.currentAction_passive = queuedAction.action;
			target.uiItem.enabled = false;
			BaseMapObject mapObject = target as BaseMapObject;
			if (mapObject != null)
			{
				mapObject.neededWorkers = workersCount;
			}

			foreach (KeyValuePair<House, int> sender in senders)
			{
				for (int i = 0; i < sender.Value; i++)
				{
					queuedAction.workers.Add(sender.Key.SendWorker(target, queuedAction.action));
				}
			}

			return true;
		}

		// The houses nearest to the target that have a way to it and free workers of each needed kind, or null
		private Dictionary<House, int> FindSenders(BaseObject target, ResourcesAmount neededWorkers)
		{
			Dictionary<House, int> senders = new Dictionary<House, int>();

			// Each worker kind is searched on its own. The first kind that cannot be covered fails
			// the whole search.
			foreach (ResourceType workerType in neededWorkers.WorkersTypes)
			{
				int needed = neededWorkers[workerType];
				Dictionary<PathInfo, House> pathes = ObjectsManager.I.GetPathesToPerformAction(target, new List<ResourceType>() { workerType }, false);

				// The nearest houses are used first. For example, if 3 workers are needed and the
				// nearest house has 2 free and the next has 4, the search takes 2 and then 1.
				foreach (KeyValuePair<PathInfo, House> path in pathes.OrderBy(a => a.Key.length))
				{
					if (needed == 0)
					{
						break;
					}

					int count = System.Math.Min(needed, path.Value.freeWorkersCount);
					if (count > 0)
					{
						senders[path.Value] = count;
						needed -= count;
					}
				}

				if (needed > 0)
				{
					return null;
				}
			}

			return senders;
		}

		private void ReleaseTarget(BaseObject target)
		{
			// The target goes back to Act_None only when no action still under way points at it.
			if (!inProgress.Any(a => ReferenceEquals(a.target, target)))
			{
				target.currentAction_passive = ActionType.Act_None;
			}
		}

		#endregion
	}
}
