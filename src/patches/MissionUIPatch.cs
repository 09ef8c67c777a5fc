/*
 * After each mission text update, applies the configured color. During a flash it is stored as the
 * color to return to; otherwise it is set on the text directly.
 */
using HarmonyLib;
using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(MissionUI))]
	class MissionUIPatch
	{
		public const string colorMission = "#ffffff";

		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void Update(ref MissionUI __instance)
		{
			if ( __instance.flashColorTime > 0f ) {
				__instance.originalTextColor = Helpers.ToColor(Plugin.MissionUIColor.Value, colorMission);
				return;
			}
			__instance.Text.color = Helpers.ToColor(Plugin.MissionUIColor.Value, colorMission);
		}
	}
}
