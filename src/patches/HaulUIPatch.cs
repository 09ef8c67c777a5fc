/*
 * Recolors the haul counter after each of its updates. Hex color codes inside its rich text are
 * swapped for configured strings. The text color is then set directly, or stored as the color to
 * return to while a flash is running.
 */
using HarmonyLib;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(HaulUI))]
	class HaulUIPatch
	{
		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void UpdateP (ref HaulUI __instance)
		{
			__instance.Text.text = __instance.Text.text.Replace("#558B2F", Plugin.HaulUIDollarSignColor.Value);
			// Replace is case-sensitive, so the same color is matched in both uppercase and
			// lowercase form.
			__instance.Text.text = __instance.Text.text.Replace("#558b2f", Plugin.HaulUIDollarSignColor.Value);
			__instance.Text.text = __instance.Text.text.Replace("#616161", Plugin.HaulUISlashColor.Value);
			// While a flash runs, the visible color belongs to the flash, so only the stored
			// original is changed.
			if ( __instance.flashColorTime > 0f ) {
				__instance.originalTextColor = Helpers.ToColor(Plugin.HaulUIColor.Value, "#c9e9e6");
				return;
			}
			__instance.Text.color = Helpers.ToColor(Plugin.HaulUIColor.Value, "#c9e9e6");
		}
	}
}
