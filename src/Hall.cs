/*
 * A market building that shows one resource exchange read from two packed integers, with the
 * player's stock colouring each amount. Init decodes additionalInfo_1 as the "from" side and
 * additionalInfo_2 as the "to" side. Init also starts each light blinking on its own random timer.
 * ShowInfoPanel and HideInfoPanel open and close the trade panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Hall : BaseBuilding
	{
		#region Variables

		public tk2dTextMesh lbl_title; //Заголовок
		public GameIconView icon_from; //иконка обмена из
		public tk2dTextMesh lbl_from; //кол-во обмена из
		public GameIconView icon_to; //иконка обмена в
		public tk2dTextMesh lbl_to; //кол-во обмена в
		public ResourcesAmount res_from; //обмен из
		public ResourcesAmount res_to; //обмен в
		public ResourceType type_from; //тип обмена из
		public ResourceType type_to; //тип обмена в
		public GameObject tradePanel;
		public Color enoughColor;
		public Color notEnoughColor;
		public List<GameObject> lights;

		////constants
		private const float MinTimeToToggleLight = 5f;
		private const float MaxTimeToToggleLight = 15f;

		#endregion

		#region Init
		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			// Each light starts on or off with even odds, so the lights do not blink in step.
			lights.ForEach (a =>ToggleLight(a, UnityEngine.Random.value < 0.5f));

			// The thousands part is the type and the remainder is the amount: 12045 gives type 12
			// and amount 45, so an amount can only be 0 to 999.
			type_from = (ResourceType)(additionalInfo_1 / 1000); //2 цифры - тип
			int amount_from = (additionalInfo_1 % 1000); //3 цифры - кол-во

			type_to = (ResourceType)(additionalInfo_2 / 1000);
			int amount_to = (additionalInfo_2 % 1000);

			lbl_title.text = LocalizationManager.GetLocalizedString("game_hnt_market");
			lbl_title.Commit();

			icon_from.SetIcon(type_from);
			lbl_from.text = amount_from.ToString();
			lbl_from.Commit();
			res_from = new ResourcesAmount();
			res_from[type_from] = amount_from;

			icon_to.SetIcon(type_to);
			lbl_to.text = amount_to.ToString();
			lbl_to.Commit();
			res_to = new ResourcesAmount();
			res_to[type_to] = amount_to;
		}

		/// <summary>
		/// Reschedules itself with the state flipped, so a light blinks every 5 to 15 seconds until
		/// it becomes null and the chain stops.
		/// </summary>
		private void ToggleLight (GameObject light, bool isEnabled)
		{
			if (light == null)
				return;

			light.SetActive (isEnabled);
			Schedule.Action (() => ToggleLight (light, !isEnabled), UnityEngine.Random.Range(MinTimeToToggleLight, MaxTimeToToggleLight));
		}

		public void ShowInfoPanel ()
		{
			// Each label is compared with the player's current stock of its own resource type and
			// is recoloured on every open.
			if (Player.I.ResourcesHave [type_from] >= res_from [type_from])
				lbl_from.color = enoughColor;
			else
				lbl_from.color = notEnoughColor;
			
			if (Player.I.ResourcesHave [type_to] >= res_to [type_to])
				lbl_to.color = enoughColor;
			else
				lbl_to.color = notEnoughColor;
			
			tradePanel.SetActive (true);
		}

		public void HideInfoPanel ()
		{
			tradePanel.SetActive (false);
		}

		#endregion
	}
}
