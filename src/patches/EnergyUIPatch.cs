/*
 * Attaches UITweak_Stamina to each EnergyUI at start. After every EnergyUI update, it can rewrite
 * the numbers at 2.5 times scale and append a configured label to the max text.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
    [HarmonyPatch(typeof(EnergyUI))]
    class EnergyUIPatch
    {
        [HarmonyPatch(nameof(EnergyUI.Start))]
        [HarmonyPostfix]
        static void StartP(ref EnergyUI __instance)
        {
            __instance.gameObject.AddComponent<UITweak_Stamina>();
        }


        [HarmonyPatch(nameof(EnergyUI.Update))]
        [HarmonyPostfix]
        static void UpdateP(ref EnergyUI __instance)
        {
            if (Plugin.ScaleUpStamina.Value)
            {
                // Ceil rounds up, so 40 energy shows 100 and 13.3 shows 34.
                string newStamina = Mathf.Ceil(PlayerController.instance.EnergyCurrent * 2.5f).ToString();
                string newStaminaMax = Mathf.Ceil(PlayerController.instance.EnergyStart * 2.5f).ToString();

                __instance.Text.text = newStamina;
                // Rebuilt with an orange slash, then the same orange replacement UITweak_Stamina
                // uses swaps in the configured max color.
                __instance.textEnergyMax.text = $"<b><color=orange>/</color></b>{newStaminaMax}";

                __instance.textEnergyMax.text = __instance.textEnergyMax.text.Replace("orange", Plugin.StaminaMaxColor.Value);
            }

            if (!string.IsNullOrEmpty(Plugin.StaminaLabel.Value) && !__instance.isHidden)
            {
                // Skipped while the readout is hidden.
                __instance.textEnergyMax.text += Plugin.StaminaLabel.Value;
            }
        }
    }
}
