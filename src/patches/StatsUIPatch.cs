/*
 * Colors the upgrade stats panel after each update. The names text on the StatsUI object and the
 * numbers text on its StatsNumbers child each get their configured color. Both text components are
 * looked up once and cached in static fields. They are looked up again whenever Unity's null check
 * reports them missing or destroyed.
 */
using HarmonyLib;

using TMPro;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(StatsUI))]
	class StatsUIPatch
	{
		public const string colorNames = "#ff8d00";
		public const string colorValues = "#ffffff";
		
		private static TextMeshProUGUI names;
		private static TextMeshProUGUI values;

		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void Update (ref StatsUI __instance)
		{
			if ( !names ) {
				names = __instance.GetComponent<TextMeshProUGUI>();
			}
			if ( !values ) {
				values = __instance.transform.Find("StatsNumbers").GetComponent<TextMeshProUGUI>();
			}

			if ( names ) {
				names.color = Helpers.ToColor(Plugin.UpgradeNameColor.Value, colorNames);
			}
			if ( values ) {
				values.color = Helpers.ToColor(Plugin.UpgradeValueColor.Value, colorValues);
			}
		}
	}
}
