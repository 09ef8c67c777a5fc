/*
 * Hides the walkie-talkie battery display by disabling every Image under the battery UI object
 * right after the walkie controller creates it.
 */
using HarmonyLib;
using Omni.WalkieTalkie.WalkieTalkiePlugin;
using RepoHUDTweaks.patches;

namespace RepoHUDTweaks.compatibilityPatches;

class WalkieTalkieCompatibilityPatch {
    [HarmonyPatch(typeof(WalkieController), "TryCreateBatteryUi")]
    [HarmonyPostfix]
    private static void TryCreateBatteryUiP(ref WalkieBatteryUI ____batteryUi) {
        // Passing true includes inactive children, so images that become active later stay hidden.
        var uis = ____batteryUi.gameObject.GetComponentsInChildren<UnityEngine.UI.Image>(true);
        foreach (var ui in uis) {
            ui.enabled = false;
        }
    }
}
