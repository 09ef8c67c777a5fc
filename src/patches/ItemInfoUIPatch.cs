/*
 * Runs after the item info text is set. Enemy messages get a configured red gradient, and other
 * messages get a configured yellow-to-orange gradient. For non-enemy messages, if enabled, the
 * held item's battery percentage is then appended in a color based on its charge. The battery step
 * acts only on a grabbed object with an ItemBattery while a message is still showing.
 */
using HarmonyLib;

using Photon.Pun;
using TMPro;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(ItemInfoUI))]
	class ItemInfoUIPatch
	{
		public const string colorGradStart = "#ffff00";
		public const string colorGradEnd = "#ff6300";
		public const string colorGradEnemyStart = "#ff0000";
		public const string colorGradEnemyEnd = "#ff1a00";

		[HarmonyPatch("ItemInfoText")]
		[HarmonyPostfix]
		static void ItemInfoText (ref ItemInfoUI __instance, ref bool enemy)
		{
			if ( enemy ) {
				Color colorEnemyStart = Helpers.ToColor(Plugin.ItemInfoUIGradEnemyStart.Value, colorGradEnemyStart);
				Color colorEnemyEnd = Helpers.ToColor(Plugin.ItemInfoUIGradEnemyEnd.Value, colorGradEnemyEnd);
				// VertexGradient takes top-left, top-right, bottom-left and bottom-right, so this
				// fades from top to bottom.
				__instance.Text.colorGradient = new VertexGradient(colorEnemyStart, colorEnemyStart, colorEnemyEnd, colorEnemyEnd);
				return;
			}

			Color colorStart = Helpers.ToColor(Plugin.ItemInfoUIGradStart.Value, colorGradStart);
			Color colorEnd = Helpers.ToColor(Plugin.ItemInfoUIGradEnd.Value, colorGradEnd);
			// The non-enemy branch writes the stored original gradient, whereas the enemy branch
			// writes the live text gradient.
			__instance.originalGradient = new VertexGradient(colorStart, colorStart, colorEnd, colorEnd);

			HandleGrabbedObjectBattery();
		}

		static void HandleGrabbedObjectBattery ()
		{
			if ( !Plugin.ItemInfoUIShowItemBattery.Value ) return;
			if ( !PhysGrabber.instance ) return;
			if ( !PhysGrabber.instance.grabbedPhysGrabObject ) return;
			if ( ItemInfoUI.instance.messageTimer <= 0f ) return;
			if ( ItemInfoUI.instance.messagePrev == "prev" ) return;

			var battery = PhysGrabber.instance.grabbedPhysGrabObject.GetComponent<ItemBattery>();
			if ( !battery ) return;

			// Battery life is read on a 0 to 100 scale; e.g. 42.3 gives progress 0.423 for the
			// color and shows 43% after rounding up.
			Color batteryColor = WorldSpaceUIValuePatch.GetColorFromProgress(Mathf.Clamp01(battery.batteryLife / 100f));
			// The text is rebuilt from the previous message each time, so repeated calls do not
			// stack several percentages.
			ItemInfoUI.instance.Text.text = ItemInfoUI.instance.messagePrev + 
			                                $" (<color=#{Helpers.ToHex(batteryColor)}>{Mathf.CeilToInt(battery.batteryLife)}%</color>)";
		}
	}
}
