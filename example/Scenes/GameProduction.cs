using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		#region Production, houses and the hall

		// A house: the icon of its upgrade, and smoke from its chimney while workers are at home.
		static void HouseParts(House house)
		{
			UpgradeIcon(house);
			house.anim_workerAtHome = Kit.Obj("WorkerAtHome", house.gameObject).AddComponent<BuildingAnimation>();
			house.anim_workerAtHome.repeatCount = 1000;
			house.anim_workerAtHome.cycleParts = new List<BuildingAnimationPart>
			{
				new BuildingAnimationPart { particles = Particles("Smoke", house.anim_workerAtHome.gameObject, 1f) }
			};
		}

		// A production building: the icon of its upgrade, and its wheel that turns while it produces.
		static void ProductionParts(ProductionBuilding building)
		{
			UpgradeIcon(building);
			building.workAnim = Kit.Obj("WorkAnim", building.gameObject).AddComponent<BuildingAnimation>();
			var wheel = Kit.Obj("Wheel", building.workAnim.gameObject);
			building.workAnim.cycleParts = new List<BuildingAnimationPart> { new BuildingAnimationPart { animation = Kit.Anim(wheel, "wheel_turn") } };
		}

		// The icon over the roof that UpgradeableBuilding shows when the level allows the next level.
		static void UpgradeIcon(BaseBuilding building)
		{
			var icon = MeshSprite("UpgradeIcon", building.gameObject, 40f, 60f);
			Kit.Set(building.gameObject.AddComponent<UpgradeableBuilding>(), "upgradeableIcon", icon);
		}

		// The hall: its trade panel, shown while hovered, with the title and the from and to icons and amounts; two lights.
		static void HallParts(Hall hall, tk2dSpriteCollectionData atlas)
		{
			hall.tradePanel = Kit.Obj("TradePanel", hall.gameObject, 0f, 100f);
			hall.tradePanel.SetActive(false);
			hall.lbl_title = Kit.Text("Title", hall.tradePanel);
			hall.icon_from = Icon("IconFrom", hall.tradePanel, atlas);
			hall.lbl_from = Kit.Text("From", hall.tradePanel);
			hall.icon_to = Icon("IconTo", hall.tradePanel, atlas);
			hall.lbl_to = Kit.Text("To", hall.tradePanel);
			hall.enoughColor = Color.white;
			hall.notEnoughColor = new Color(1f, 0.2f, 0.2f);
			hall.lights = new List<GameObject> { Kit.Obj("Light1", hall.gameObject, -30f, 40f), Kit.Obj("Light2", hall.gameObject, 30f, 40f) };
		}

		#endregion
	}
}
