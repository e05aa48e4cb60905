/*
 * Shows the player's food, wood, stone and gem counts and refreshes them each time Player raises
 * its resources-changed event.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine {
	public class ResourcesHavePanel : MonoBehaviour {

		public tk2dTextMesh valueFood;
		public tk2dTextMesh valueWood;
		public tk2dTextMesh valueStone;
		public tk2dTextMesh valueGem;

		private void Start() {
			Player.Instance.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
			// Renders the current amounts at once, so the labels are correct before the first
			// change event.
			Handleevent_resourcesAmountChanged(Player.Instance.ResourcesHave);
		}

		private void OnDestroy() {
			Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;		
		}

		private void Handleevent_resourcesAmountChanged(ResourcesAmount obj) {
			valueFood.text = obj.food.ToString();
			valueWood.text = obj.wood.ToString();
			valueStone.text = obj.stone.ToString();
			valueGem.text = obj.gem.ToString();

			// A tk2d text mesh applies a text change on Commit, so each label is committed after
			// its text is set.
			valueFood.Commit();
			valueWood.Commit();
			valueStone.Commit();
			valueGem.Commit();				
		}
	}
}
