using System;
using HarmonyLib;
using UnityEngine;
using static RepoHUDTweaks.patches.AimPatch;

namespace RepoHUDTweaks.patches
{
    /// <summary>
    /// Recolours the goal text and its slash after each GoalUI update.
    /// </summary>
    [HarmonyPatch(typeof(GoalUI))]
    class GoalUIPatch
    {
        [HarmonyPatch(nameof(GoalUI.Update))]
        [HarmonyPostfix]
        static void UpdateP(ref GoalUI __instance)
        {
            // The slash carries its colour inline as this hex value, replaced by the configured
            // colour.
            __instance.Text.text = __instance.Text.text.Replace("#7D250B", Plugin.GoalUISlashColor.Value);

            // updated in update with alpha, needs to be visible at all times
            if (__instance.flashColorTime > 0)
            {
                // flashColorTime cycle will be less than within update
                __instance.originalTextColor = Helpers.ToColor(Plugin.GoalUIColor.Value, "#ff5f00");
            }
            else
            {
                __instance.Text.color = Helpers.ToColor(Plugin.GoalUIColor.Value, "#ff5f00");
            }
        }
    }
}
