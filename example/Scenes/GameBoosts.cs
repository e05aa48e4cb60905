using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		// The three boosts in the bottom panel: time freeze, movement speed and work speed.
		// Each is a button whose click calls its UIBoostItem's OnClick; under it the icon (greyed when the level lacks
		// the boost), the cooldown fill and its line (shown while it cools down), the glow and the work time bar (while it works).
		static void BoostItems(GameObject bottom)
		{
			var boostsGo = Kit.Obj("BoostsPanel", bottom, 200f, 0f);
			var items = new List<UIBoostItem>();
			var types = new[] { BoostsManager.BoostType.FreezeTime, BoostsManager.BoostType.MovementSpeed, BoostsManager.BoostType.WorkSpeed };
			for (int i = 0; i < types.Length; i++)
			{
				string icon = "boost_" + types[i].ToString().ToLower();
				var button = Kit.Button("Boost" + types[i], boostsGo, null, null);
				button.transform.localPosition = new Vector3(110f * i, 0f, 0f);
				button.sendMessageTarget = button.gameObject;
				button.SendMessageOnClickMethodName = "OnClick";

				var item = button.gameObject.AddComponent<UIBoostItem>();
				item.boostType = types[i];
				item.sprite_background = BoostSprite<tk2dSprite>("Background", button.gameObject, icon, true);
				item.sprite_foreground = BoostSprite<tk2dFilledSprite>("Foreground", button.gameObject, icon + "_fill", true);
				item.sprite_active = BoostSprite<tk2dSprite>("Active", button.gameObject, icon + "_active", false);
				item.sprite_coolDownLine = BoostSprite<tk2dSprite>("CoolDownLine", button.gameObject, "boost_cooldown_line", false);
				item.sprite_coolDownLine.transform.localPosition = item.coolDownLine_maxPos;
				var bar = Kit.Obj("WorkTimeProgressBar", button.gameObject, false);
				item.workTimeProgressBar = bar.AddComponent<tk2dUIProgressBar>();
				item.workTimeProgressBar.Value = 1f;
				items.Add(item);
			}
			Kit.Set(boostsGo.AddComponent<BoostsPanel>(), "boostItems", items);
		}

		static T BoostSprite<T>(string name, GameObject parent, string sprite, bool active) where T : tk2dBaseSprite
		{
			var go = Kit.Obj(name, parent, active);
			var s = go.AddComponent<T>();
			s.SetSprite(assetAtlas, sprite);
			return s;
		}
	}
}
