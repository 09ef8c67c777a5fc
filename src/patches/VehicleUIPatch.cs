/*
 * Recolors the vehicle speed and valuable box displays after each writes its text. The color names
 * and hex codes in their rich-text tags are swapped for configured color strings. Each method
 * first turns the existing colors into numbered placeholders and then fills in the placeholders.
 */
using HarmonyLib;

using TMPro;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(VehicleUI))]
	public class VehicleUIPatch
	{
		public const string colorSpeed = "#ffeb04";
		public const string colorSpeedL0 = "#4a151080";
		public const string colorSpeedLabel = "#ffa500";
		public const string colorDollarSign = "#558b2f80";
		public const string colorDollarL0 = "#4a151080";
		public const string colorDollarValue = "#ffff00a6";

		[HarmonyPatch("ShowSpeed")]
		[HarmonyPostfix]
		static void ShowSpeed (ref VehicleUI __instance)
		{
			// Placeholders come first so that a configured value matching a later search string,
			// such as "yellow" set as the label color, is not replaced a second time.
			__instance.Text.text = __instance.Text.text
				.Replace("orange", "{1}")
				.Replace("yellow", "{2}")
				.Replace("#4A151080", "{3}");
			__instance.Text.text = __instance.Text.text
				.Replace("{1}", Plugin.VehicleSpeedLabelColor.Value)
				.Replace("{2}", Plugin.VehicleSpeedColor.Value)
				.Replace("{3}", Plugin.VehicleSpeedLeadingZeroColor.Value);
		}

		[HarmonyPatch("ShowValuableBoxValue")]
		[HarmonyPostfix]
		static void ShowValuableBoxValue (ref VehicleUI __instance)
		{
			// Matching is case-sensitive, so only these exact uppercase hex forms are swapped.
			__instance.valuableBoxText.text = __instance.valuableBoxText.text
				.Replace("#FFFF00A6", "{1}")
				.Replace("#4A151080", "{2}")
				.Replace("#558B2F80", "{3}");
			__instance.valuableBoxText.text = __instance.valuableBoxText.text
				.Replace("{1}", Plugin.VehicleDollarValueColor.Value)
				.Replace("{2}", Plugin.VehicleDollarValueLeadingZeroColor.Value)
				.Replace("{3}", Plugin.VehicleDollarSignColor.Value);
		}
	}
}
