/*
 * Adds a UITweak_Tumble component to the tumble display immediately after its Start runs.
 */
using HarmonyLib;

using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(TumbleUI))]
	class TumbleUIPatch
	{
		[HarmonyPatch("Start")]
		[HarmonyPostfix]
		static void StartP (ref TumbleUI __instance)
		{
			__instance.gameObject.AddComponent<UITweak_Tumble>();
		}
	}
}
