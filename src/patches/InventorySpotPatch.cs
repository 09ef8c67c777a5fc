/*
 * Adds a UITweak_Inventory component to each inventory slot right after the slot's own Start runs.
 */
using HarmonyLib;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(InventorySpot))]
	class InventorySpotPatch
	{
		[HarmonyPatch("Start")]
		[HarmonyPostfix]
		static void Start(ref InventorySpot __instance)
		{
			__instance.gameObject.AddComponent<UITweak_Inventory>();
		}
	}
}
