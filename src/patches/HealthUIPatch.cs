/*
 * Adds a UITweak_Health component to the health display when it starts. After each update, appends
 * the configured label to the max-health text, unless the label is empty or the display is hidden.
 */
using HarmonyLib;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(HealthUI))]
	class HealthUIPatch
	{
		[HarmonyPatch("Start")]
		[HarmonyPostfix]
		static void StartP (ref HealthUI __instance)
		{
			__instance.gameObject.AddComponent<UITweak_Health>();
		}

		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void UpdateP (ref HealthUI __instance)
		{
			if ( string.IsNullOrEmpty(Plugin.HealthLabel.Value) ) {
				return;
			}
			if ( __instance.isHidden ) {
				return;
			}
			__instance.textMaxHealth.text += Plugin.HealthLabel.Value;
		}
	}
}
