using HarmonyLib;
using UnityEngine;
using static RepoHUDTweaks.patches.AimPatch;

namespace RepoHUDTweaks.patches
{
    /// <summary>
    /// Recolours the currency text after every CurrencyUI update.
    /// </summary>
    [HarmonyPatch(typeof(CurrencyUI))]
    class CurrencyUIPatch
    {
        public const string currencyColorDefault = "#c9e9e6";

        [HarmonyPatch(nameof(CurrencyUI.Update))]
        [HarmonyPostfix]
        static void Update(ref CurrencyUI __instance)
        {
            // updated in update with alpha, needs to be visible at all times
            if (__instance.flashColorTime > 0)
            {
                // flashColorTime cycle will be less than within update
                __instance.originalTextColor = Helpers.ToColor(Plugin.CurrencyUIColor.Value, currencyColorDefault);
            }
            else
            {
                __instance.Text.color = Helpers.ToColor(Plugin.CurrencyUIColor.Value, currencyColorDefault);
            }
        }
    }
}
