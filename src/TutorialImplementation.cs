using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// A level's tutorial: its child objects are the steps, shown one at a time
	public class TutorialImplementation : MonoBehaviour
	{
		protected int curTutorialIndex = -1;

		private readonly List<GameObject> steps = new List<GameObject>();

		protected virtual void Awake()
		{
			foreach (Transform child in transform)
			{
				steps.Add(child.gameObject);
				child.gameObject.SetActive(false);
			}
		}

		// Blocks the map and shows the first step
		public virtual void Launch()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);
			Next();
		}

		// Hides the current step and shows the following one; after the last the tutorial ends
		protected void Next()
		{
			HideCurrent();
			curTutorialIndex++;

			if (curTutorialIndex < steps.Count)
			{
				steps[curTutorialIndex].SetActive(true);
			}
			else
			{
				Finish();
			}
		}

		protected virtual void HideCurrent()
		{
			if (curTutorialIndex >= 0 && curTutorialIndex < steps.Count)
			{
				steps[curTutorialIndex].SetActive(false);
			}
		}

		// Passes a tutorial button's click on to the map object under it, as the player's click would
		protected void ObjButton_Clicked(tk2dUIItem btn)
		{
			Vector3 origin = btn.transform.position;
			BaseObject target = null;
			float targetDistance = float.MaxValue;

			foreach (RaycastHit hit in Physics.RaycastAll(origin, btn.transform.forward))
			{
				BaseObject obj = hit.collider.gameObject.GetComponentInParent<BaseObject>();
				if (obj == null)
				{
					continue;
				}

				Vector3 delta = obj.transform.position - origin;
				delta.z = 0f;
				if (delta.magnitude < targetDistance)
				{
					target = obj;
					targetDistance = delta.magnitude;
				}
			}

			if (target != null)
			{
				target.uiItem.SimulateClick();
			}
		}

		private void Finish()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
			Destroy(gameObject);
		}
	}
}
