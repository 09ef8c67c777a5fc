/*
 * While the local player holds a valuable, rewrites the item info text every frame with a
 * cleaned-up name of the held object. If enabled, the name is followed by the object's current
 * dollar value, colored by how much of its original value remains. Name cleaning is cached for the
 * last object name seen.
 */
using HarmonyLib;

using TMPro;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(PhysGrabber))]
	class PhysGrabberPatch
	{
		/// <summary>
		/// One-entry cache: when the same object name comes in again, the earlier cleaned result is
		/// returned without redoing the replacements.
		/// </summary>
		private static string lastRawName = "";
		private static string lastCleanName = "";

		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void UpdateP (ref PhysGrabber __instance)
		{
			if ( !__instance.isLocal || !__instance.grabbedPhysGrabObject ) return;

			if ( __instance.grabbedPhysGrabObject.isValuable ) {
				if ( Plugin.ItemInfoUIShowValuableNames.Value ) {
					// Passing false as the last argument makes the ItemInfoUIPatch postfix take
					// its non-enemy path, with the regular gradient and battery step.
					ItemInfoUI.instance.ItemInfoText(null, GetGrabbedPhysObjectLabel(), false);
					return;
				}
				return;
			}
		}

		static string GetGrabbedPhysObjectLabel ()
		{
			PhysGrabObject physGrabObject = PhysGrabber.instance.grabbedPhysGrabObject;
			string name = GetName(physGrabObject.name);

			if ( Plugin.ItemInfoUIShowValuableValues.Value ) {
				ValuableObject vo = physGrabObject.GetComponent<ValuableObject>();
				// E.g. a valuable now worth 300 of an original 1200 gives progress 0.25 for the
				// color; clamping caps values above the original at 1.
				float progress = Mathf.Clamp01(vo.dollarValueCurrent / vo.dollarValueOriginal);
				string dollar = $"${SemiFunc.DollarGetString((int)vo.dollarValueCurrent)}";
				Color dollarColor = WorldSpaceUIValuePatch.GetColorFromProgress(progress);
				name += $" (<color=#{Helpers.ToHex(dollarColor)}>{dollar}</color>)";
			}
			return name;
		}

		static string GetName (string gameObjectName)
		{
			if ( gameObjectName == lastRawName ) return lastCleanName;
			// Region-specific prefixes are removed before the bare "Valuable " prefix; in the
			// reverse order, "Valuable Wizard Vase(Clone)" would keep "Wizard " instead of
			// becoming "Vase".
			lastCleanName = gameObjectName
				.Replace("Valuable Wizard ", "")
				.Replace("Valuable Manor ", "")
				.Replace("Valuable Arctic ", "")
				.Replace("Valuable Museum ", "")
				.Replace("Valuable Desert ", "")
				.Replace("Valuable ", "")
				.Replace("(Clone)", "");
			lastRawName = gameObjectName;
			return lastCleanName;
		}
	}
} 
