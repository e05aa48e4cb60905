/*
 * Shows a resource info panel with a localized title, at most one reward and a list of required
 * resources. Each required amount is coloured by whether the player holds enough. The title and
 * groups are moved vertically depending on which groups are visible. While the panel is shown, it
 * redraws from its stored arguments whenever the player's resources change; Hide stops this.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class InfoPanel : MonoBehaviour 
	{
		public tk2dTextMesh 		textTitle;
		public tk2dTextMesh 		textNeed;
		public tk2dTextMesh 		textGive;
		public GameObject 			needGroup;
		public GameObject 			giveGroup;
		public GameIconView[] 		needIcons;
		public tk2dTextMesh[] 		needValues;
		public GameIconView 		giveIcons;
		public tk2dTextMesh 		giveValues;
		public Color 				enoughColor;
		public Color 				notEnoughColor;

		/// <summary>
		/// counter, i and textPos are scratch values reused by each Show call.
		/// </summary>
		private int 				counter;
		private int 				i;
		private Vector3 			textPos = Vector3.zero;
		List<int> 					resIndexes = new List<int>();

		private string 				titleLabel;
		private string 				needLabel;
		private string 				giveLabel;
		private ResourcesAmount 	need;
		private ResourcesAmount 	give;

		/// <summary>
		/// Keeps the panel from subscribing more than once, since UpdatePanel calls Show again on
		/// every change.
		/// </summary>
		private bool resourcesChangedEventHandlerAssigned = false;

		public void Show(string titleLabel, string needLabel, string giveLabel, ResourcesAmount need, ResourcesAmount give)
		{
			this.titleLabel = titleLabel;
			this.needLabel = needLabel;
			this.giveLabel = giveLabel;
			this.need = need;
			this.give = give;

			textTitle.text = LocalizationManager.GetLocalizedString(titleLabel);
			textTitle.Commit();

			textNeed.text = LocalizationManager.GetLocalizedString(needLabel);
			textNeed.Commit();

			textGive.text = LocalizationManager.GetLocalizedString(giveLabel);
			textGive.Commit();

			counter = 0;
			// The break means only the lowest-indexed resource with a positive amount is shown as
			// the reward, so counter is at most 1.
			for(i=0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if(give[i] > 0)
				{
					counter++;

					giveIcons.SetIcon((ResourceType)i);
					giveValues.text = give[i].ToString();
					giveValues.Commit();
					break;
				}
			}

			if(counter == 0)
				giveGroup.SetActive(false);
			else
				giveGroup.SetActive(true);


			resIndexes.Clear();
			for(i=0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if(need[i] > 0)
				{
					if(i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard)
					{
						// Worker, Fireman and Wizard needs go to the front. Because the loop runs
						// in ascending order, the one with the highest index ends up first.
						resIndexes.Insert(0, i);
					}
					else
					{
						resIndexes.Add(i);
					}
				}
			}


			if(resIndexes.Count > 0)
			{
				// The number of needed resources must not exceed the length of needIcons or
				// needValues.
				for(i=0; i < resIndexes.Count; i++)
				{
					needIcons[i].SetIcon((ResourceType)resIndexes[i]);
					needValues[i].text = need[resIndexes[i]].ToString();
					needValues[i].Commit();

					// The colour uses the player's current stock, which is why resource changes
					// trigger a redraw.
					if(need[resIndexes[i]] <= Player.I.ResourcesHave[resIndexes[i]])
					{
						needValues[i].color = enoughColor;
					}
					else
					{
						needValues[i].color = notEnoughColor;
					}
				}

				needGroup.SetActive(true);
			}
			else
			{
				needGroup.SetActive(false);
			}


			// Only the y positions change: 6 for the title alone, title 28 and group -16 for a
			// single group, and 51, 6 and -38 when both are shown.
			if(!needGroup.activeSelf && !giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 6f;
				textTitle.transform.localPosition = textPos;
			}
			else if(needGroup.activeSelf && !giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 28f;
				textTitle.transform.localPosition = textPos;

				textPos = needGroup.transform.localPosition;
				textPos.y = -16;
				needGroup.transform.localPosition = textPos;
			}
			else if(!needGroup.activeSelf && giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 28f;
				textTitle.transform.localPosition = textPos;

				textPos = giveGroup.transform.localPosition;
				textPos.y = -16;
				giveGroup.transform.localPosition = textPos;
			}
			else
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 51f;
				textTitle.transform.localPosition = textPos;

				textPos = needGroup.transform.localPosition;
				textPos.y = 6;
				needGroup.transform.localPosition = textPos;

				textPos = giveGroup.transform.localPosition;
				textPos.y = -38;
				giveGroup.transform.localPosition = textPos;
			}

			gameObject.SetActive(true);

			if(!resourcesChangedEventHandlerAssigned)
			{	
				Player.I.event_resourcesAmountChanged += UpdatePanel;
				resourcesChangedEventHandlerAssigned = true;
			}
		}

		public void Hide()
		{
			if(resourcesChangedEventHandlerAssigned)
			{
				resourcesChangedEventHandlerAssigned = false;
				Player.I.event_resourcesAmountChanged -= UpdatePanel;
			}

			gameObject.SetActive(false);
		}

		/// <summary>
		/// The event argument is ignored; the panel is rebuilt from the arguments saved by the last
		/// Show.
		/// </summary>
		void UpdatePanel(ResourcesAmount ra = null)
		{
			Show(titleLabel, needLabel, giveLabel, need, give);
		}
	}
}
