/*
 * Adds a UITweak_TumbleWings component to the tumble wings display immediately after its Start
 * runs.
 */
using HarmonyLib;

using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(TumbleWingsUI))]
	class TumbleWingsUIPatch
	{
		[HarmonyPatch("Start")]
		[HarmonyPostfix]
		static void StartP (ref TumbleWingsUI __instance)
		{
			__instance.gameObject.AddComponent<UITweak_TumbleWings>();
		}
	}
}
