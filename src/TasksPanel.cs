/*
 * Shows the level's task list and keeps it in step with the TaskManager singleton by redrawing
 * whenever that manager raises its task-changed event. A task whose remaining count reaches zero
 * gets a solved icon and a sound, and a coroutine sweeps its particle effect across the text. When
 * the effect ends, the task is marked finished and its text is cleared. Once no task is still
 * animating, the list is redrawn so that finished tasks are hidden. The tasks, tasksIcons,
 * tasksEndEffect and TaskManager arrays are indexed by the same slot number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace TimeManagerEngine
{
    public class TasksPanel : MonoBehaviour
    {
        public tk2dSpriteCollectionData taskIconsAtlas;

        public Text[] tasks;
        public tk2dBaseSprite[] tasksIcons;
        public ParticleSystem[] tasksEndEffect;

        Vector3 startTaskPos = new Vector3(-720f, 90f, 0f);
        Vector3 currTaskPos = Vector3.zero;

        GameObject[] tasksParent;

        [SerializeField]
        float offCol = 80f;
        [SerializeField]
        float offRow = -45f;
        [SerializeField]
        float maxPosX = 800f;

        bool[] isTaskAnimate;
        bool[] isTaskFinished;
        int taskTotalAmount;
        /// <summary>
        /// Loop counter kept as a field and shared by Start and UpdateTasks.
        /// </summary>
        int i;

        void Start()
        {
            wqLocalSingletonBehaviour<TaskManager>.Instance.event_taskChanged += UpdateTasks;


			// Per-slot state is sized from the tasks array, so it assumes the manager has no more
			// slots than there are texts.
			tasksParent = new GameObject[ tasks.Length ];
			isTaskFinished = new bool[ tasks.Length ];
			isTaskAnimate = new bool[ tasks.Length ];

			for( i = 0; i < tasks.Length; i++ ) 
			{
				tasksParent[i] = tasks[i].transform.parent.gameObject;
				isTaskFinished[i] = false; 
				isTaskAnimate[i] = false;
			}
        }

        void UpdateTasks()
        {
            for( i = 0; i < wqLocalSingletonBehaviour<TaskManager>.Instance.taskType.Length; i++ )
			{
                if (!isTaskFinished[i] && wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i] != (int)TaskType.NONE)
				{
					// Remaining count is clamped at zero. Needing 5 with 3 done shows "(2)", and
					// having 7 gives 0, which triggers completion.
					taskTotalAmount = Mathf.Max(0, wqLocalSingletonBehaviour<TaskManager>.Instance.taskAmount[i] - wqLocalSingletonBehaviour<TaskManager>.Instance.taskHaveAmount[i]);
					if( taskTotalAmount > 0 )
						tasks[i].text = LocalizationManager.GetLocalizedString(GameConsts.TaskToString(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i])) + " (" + taskTotalAmount.ToString() + ")";
					else if (!isTaskAnimate[i])
					{
                        // The isTaskAnimate check makes completion run only once per task, even if
                        // the event fires again during the animation.
                        tasksIcons[i].SetSprite(taskIconsAtlas, "task_solved");
						tasks[i].text = string.Empty +  LocalizationManager.GetLocalizedString(GameConsts.TaskToString(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i])) + " (" + taskTotalAmount.ToString() + ")";
						// Zeroes the required amount in TaskManager for a completed task.
						wqLocalSingletonBehaviour<TaskManager>.I.taskAmount[i] = 0;
						isTaskAnimate[i] = true;
						StartCoroutine(IE_AnimTaskEnd(i));
                        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_task_completed, 0f);
					}
					UpdateTaskPosition(i);
				}
				else
				{
					// Slots that are finished or have no task type are hidden.
					tasksParent[i].SetActive(false);
				}
			}
        }

		void UpdateTaskPosition(int index)
		{
		}
        IEnumerator IE_AnimTaskEnd(int index)
        {
            // The effect starts 250 units left of the text. Its sweep length is 10 units per
            // character, so a 20-character text gives 200 units.
            Vector3 startEffectPos = tasks[index].transform.localPosition - new Vector3(250f, 0f, 0f);
            Vector3 endEffectPos = startEffectPos;
            endEffectPos.x += tasks[index].text.Length * 10;

            Vector3 effectPos = startEffectPos;
            effectPos.z = tasksEndEffect[index].transform.localPosition.z;
            float moveEffectSpeed = 300f;
            float dir = 1f;
            
            tasksEndEffect[index].gameObject.SetActive(true);
            tasksEndEffect[index].Play();
            while (tasksEndEffect[index].isPlaying)
            {
				// Moves at 300 units per second of GUI time. For 200 units, that is about 0.67 s
				// each way.
				effectPos.x += dir * moveEffectSpeed * wqGlobalSingletonBehaviour<AppTimer>.Instance.guiDTime;
				if( dir > 0 && effectPos.x > endEffectPos.x )
				{
					effectPos.x = endEffectPos.x;
					dir *= -1;
				}
				else if( dir < 0 && effectPos.x < startEffectPos.x )
				{
					effectPos.x = startEffectPos.x;
					dir *= -1;

					// Reaching the start again stops the particles, which ends the loop once
					// isPlaying turns false.
					tasksEndEffect[index].Stop();
				}
				tasksEndEffect[index].transform.localPosition = effectPos;
                yield return 0;
            }

            isTaskFinished[index] = true;
            isTaskAnimate[index] = false;
            tasks[index].text = string.Empty;

            // update other tasks
            bool isNeedUpdate = true;
            // Redrawing waits until no other task is still animating.
            foreach (bool b in isTaskAnimate)
            {
                if (b)
                {
                    isNeedUpdate = false;
                    break;
                }
            }

            if (isNeedUpdate)
            {
                UpdateTasks();
            }
        }
    }
}
