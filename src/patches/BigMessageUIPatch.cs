using HarmonyLib;
using static RepoHUDTweaks.patches.AimPatch;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
    /// <summary>
    /// Recolours big messages after they are shown, but only those shown in white, so coloured
    /// messages keep their colour.
    /// </summary>
    [HarmonyPatch(typeof(BigMessageUI))]
    class BigMessageUIPatch
    {
        public const string colorBigMessage = "#ffffff";

        [HarmonyPatch(nameof(BigMessageUI.BigMessage))]
        [HarmonyPostfix]
        static void BigMessage(ref BigMessageUI __instance)
        {
            if (__instance.bigMessageColor == Color.white)
            {
                // updated in banner with alpha, needs to be visible at all times
                if (__instance.flashColorTime > 0)
                {
                    // flashColorTime cycle will be less than within update
                    __instance.originalTextColor = Helpers.ToColor(Plugin.BigMessageUIColor.Value, colorBigMessage);
                }
                else
                {
                    __instance.Text.color = Helpers.ToColor(Plugin.BigMessageUIColor.Value, colorBigMessage);
                }
            }
        }
    }
}
