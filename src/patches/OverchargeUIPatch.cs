/*
 * After each overcharge display update, appends the configured label to the max overcharge text.
 * This is skipped when the label is empty or the display is hidden.
 */
using HarmonyLib;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(OverchargeUI))]
	public class OverchargeUIPatch
	{
		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void UpdateP (ref OverchargeUI __instance)
		{
			if ( string.IsNullOrEmpty(Plugin.OverchargeUILegacyLabel.Value) ) {
				return;
			}
			if ( __instance.isHidden ) {
				return;
			}
			__instance.textOverchargeMax.text += Plugin.OverchargeUILegacyLabel.Value;
		}
	}
}
