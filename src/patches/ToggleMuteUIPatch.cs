/*
 * Recolors the mute indicator icon each update with the configured color, caching the Icon child's
 * Image in a static field.
 */
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(ToggleMuteUI))]
	class ToggleMuteUIPatch
	{
		public const string colorMuted = "#ff9400";
		private static Image muteIcon;
		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void Update (ref ToggleMuteUI __instance)
		{
			if ( muteIcon == null ) {
				muteIcon = __instance.transform.Find("Icon").GetComponent<Image>();
				// The first update only caches the icon, so coloring begins on the following
				// update.
				return;
			}
			muteIcon.color = Helpers.ToColor(Plugin.ToggleMuteUIColor.Value, colorMuted);
		}
	}
}
