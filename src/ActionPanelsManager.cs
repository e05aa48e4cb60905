/*
 * Shows a floating warning panel above a map object (no way, no well, or not enough resources) and
 * hides it again after a fixed delay. Each Show method first calls HideAll and records the object
 * in currObj. ShowPanel then moves the shared panelsContainer above that object and restarts the
 * countdown. Update counts down in game time and hides everything when the countdown runs out. The
 * no-way and not-enough-resources paths also raise events for listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	[ExecuteInEditMode]
	public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
	{
		public GameObject panelsContainer;
		public GameObject noWayPanel;
		public GameObject noWellPanel;
		public GameObject workPanel;
		public NoResourcesPanel[] noResourcesPanels;
		
		public event Action noWayPanelShowed_event;
		public event Action<ResourcesAmount> noResourcesPanelShowed_event;

    /// <summary>
    /// Seconds a panel stays visible; ShowPanel copies this into currTimeToHide each time a panel
    /// is shown.
    /// </summary>
    private float timeToHide = 2.0f;
    private float currTimeToHide;
    private bool isAllHidden = true;
		
		Vector3 pos = Vector3.zero;
		
		/// <summary>
		/// Panels appear 100 units above the object's position.
		/// </summary>
		Vector3 panelOffset = new Vector3(0,100,0);
    public Vector3 PanelOffset { get{ return panelOffset; } }

		BaseObject currObj = null;
		
		public bool IsCanShowInfo(BaseMapObject obj)
		{
			return currObj != obj;
		}
		
		List<int> neededResources = new List<int>();
		int i;
		void Update()
		{
			if(isAllHidden == false)
			{
				currTimeToHide -= AppTimer.Instance.gameDTime;
				
				if(currTimeToHide <= 0.0f)
				{
					HideAll();
					isAllHidden = true;
				}
			}
		}
		
		public void ShowPanel_NoWell(BaseObject obj)
		{
			HideAll();
			
			currObj = obj;
			ShowPanel(obj, noWellPanel);
		}
		
		public void ShowPanel_NoWay(BaseObject obj)
		{
			HideAll();
			
			currObj = obj;
			ShowPanel(obj, noWayPanel);
			
			if(noWayPanelShowed_event != null)
			{
				noWayPanelShowed_event.Invoke();
			}
		}
		
		public void ShowPanel_NotEnoughResources(BaseObject obj, ResourcesAmount resNeed)
		{
			HideAll();
			
			currObj = obj;
			
			neededResources.Clear();
			// Builds the list of shortfalls. Worker, fireman, wizard and humorist are inserted at
			// the front and other resources are appended, so unit types are listed first on the
			// panel.
			for(i = 0; i < (int)ResourceType.Res_MaxIndex; i ++)
			{
				if( Player.Instance.ResourcesHave[i] < resNeed[i] )
				{
					if(i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist)
					{
						neededResources.Insert(0, i);
					}
					else
					{
						neededResources.Add(i);
					}
				}
			}
			
			// The panel variant is chosen by the number of shortfalls, so two missing resources
			// use noResourcesPanels[1], which needs at least two icon and text slots. Each text
			// shows need minus have: needing 5 wood while holding 3 shows 2.
			NoResourcesPanel panel = noResourcesPanels[neededResources.Count - 1];
			for(i = 0; i < neededResources.Count; i ++)
			{
				panel.icon[i].SetIcon( (ResourceType)neededResources[i] );
				panel.textValue[i].text = (resNeed[ neededResources[i] ]  - Player.Instance.ResourcesHave[neededResources[i]]).ToString();
				panel.textValue[i].Commit();
			}
			
			if(noResourcesPanelShowed_event != null)
			{
				noResourcesPanelShowed_event.Invoke(resNeed);
			}
			
			ShowPanel(obj, panel.gameObject);
		}
		
		public void ShowPanel(BaseObject obj, GameObject wnd)
		{	
			pos = obj.transform.position;
		
			pos += panelOffset;
			// Keeps the container's own depth, so only x and y follow the object.
			pos.z = panelsContainer.transform.position.z;
			panelsContainer.transform.position = pos;
			
      wnd.SetActive(true);
		
			isAllHidden = false;
      currTimeToHide = timeToHide;
		}
		
		public void HideAll()
		{
			currObj = null;
			noWayPanel.gameObject.SetActive(false);
			noWellPanel.gameObject.SetActive(false);
			
			foreach(var panel in noResourcesPanels)
			{
				panel.gameObject.SetActive(false);
			}
		}
	}
}
