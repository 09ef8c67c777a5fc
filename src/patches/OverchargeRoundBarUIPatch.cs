/*
 * Adds a UITweak_Overcharge component to the round overcharge bar as soon as the bar's own Start
 * finishes.
 */
using HarmonyLib;

using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(OverchargeRoundBarUI))]
	class OverchargeRoundBarUIPatch
	{
		[HarmonyPatch("Start")]
		[HarmonyPostfix]
		static void StartP (ref OverchargeRoundBarUI __instance)
		{
			__instance.gameObject.AddComponent<UITweak_Overcharge>();
		}
	}
}
