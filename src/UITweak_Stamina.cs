/*
 * Recolors the stamina readout each frame from plugin settings and can turn its zap icon into a
 * vertical stamina bar. Start runs on the EnergyUI object, keeps one live instance, caches the
 * number, the max text and the zap image, and clones the zap into a faint backdrop. Update
 * rewrites the colors, passing the main color through EnergyUI's originalTextColor during a flash.
 * It also fills the zap from current over starting energy.
 */
using HarmonyLib;
using Photon.Pun;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks
{
    public class UITweak_Stamina : MonoBehaviour
    {
        public static UITweak_Stamina instance;

        public const string hexColorZapSign = "#fcff00";
        public const string hexColorStamina = "#fcff00";
        public const string hexColorMaxStamina = "#ffa500";

        EnergyUI energyUI;
        
        // visuals
        Image zapSign, zapSignBackground;
        TextMeshProUGUI staminaText, staminaTextMax;
        /// <summary>
        /// Guards Update until Start has cached every reference; a copy that destroyed itself never
        /// sets it.
        /// </summary>
        private bool initialized;

        void Start()
        {
            if (instance != null)
            {
                Destroy(this);

                return;
            }

            instance = this;

            energyUI = GetComponent<EnergyUI>();
            staminaText = GetComponent<TextMeshProUGUI>();
            staminaTextMax = transform.Find("EnergyMax").GetComponent<TextMeshProUGUI>();
            zapSign = transform.Find("Zap").GetComponent<Image>();
            zapSign.fillAmount = 1;
            zapSign.fillMethod = Image.FillMethod.Vertical;
            zapSign.type = Image.Type.Filled;

            // The clone keeps full fill and sits at sibling index 0, so it draws behind the zap as
            // a full ghost.
            zapSignBackground = Instantiate(zapSign.gameObject, zapSign.gameObject.transform.parent).GetComponent<Image>();
            zapSignBackground.gameObject.name = "Zap Sign Background";
            zapSignBackground.gameObject.transform.SetSiblingIndex(0);
            zapSignBackground.color = Color.clear;

            initialized = true;
        }

        void Update()
        {
            if (!initialized)
                return;

            zapSign.color = Helpers.ToColor(Plugin.StaminaZapSignColor.Value, hexColorZapSign);
                // Zap tint at one tenth of its alpha.
                zapSignBackground.color = zapSign.color * new Color(1, 1, 1, 0.1f);

            staminaText.color = Helpers.ToColor(Plugin.StaminaColor.Value, hexColorStamina);
            staminaTextMax.color = (Plugin.StaminaMaxMatchSlash.Value) ? Helpers.ToColor(Plugin.StaminaColor.Value, hexColorStamina) : Helpers.ToColor(Plugin.StaminaMaxColor.Value, hexColorMaxStamina);
            // Replaces the named color orange in the max text, the same name EnergyUIPatch writes
            // into the slash when scaling stamina.
            staminaTextMax.text = staminaTextMax.text.Replace("orange", Plugin.StaminaMaxColor.Value);

            // updated in stamina with alpha, needs to be visible at all times
            if (energyUI.flashColorTime > 0)
            {
                // flashColorTime cycle will be less than within update
                energyUI.originalTextColor = Helpers.ToColor(Plugin.StaminaColor.Value, hexColorStamina);
            }
            else
            {
                staminaText.color = Helpers.ToColor(Plugin.StaminaColor.Value, hexColorStamina);
            }

            // Falls back to a full icon when the option is off, there is no player controller, or
            // the avatar is disabled.
            if (Plugin.StaminaZapSignAsStaminaBar.Value && PlayerController.instance && !PlayerAvatar.instance.isDisabled)
            {
                // Example: 20 of 40 energy is 0.5, which maps to 0.04 + 0.5 × 0.93 = 0.505.
                zapSign.fillAmount = NormalizeFillAmount(PlayerController.instance.EnergyCurrent / PlayerController.instance.EnergyStart);
            }
            else
            {
                zapSign.fillAmount = 1;
            }
        }

        const float VISUAL_ZAPSIGN_MIN = 0.04f;
        const float VISUAL_ZAPSIGN_MAX = 0.97f;
        /// <summary>
        /// Clamps to exactly 0 or 1 at the ends and otherwise maps into 0.04..0.97.
        /// </summary>
        float NormalizeFillAmount(float amount)
        {
            if (amount <= 0)
            {
                return 0f;
            }
            else if (amount >= 1)
            {
                return 1f;
            }

            return Mathf.Lerp(VISUAL_ZAPSIGN_MIN, VISUAL_ZAPSIGN_MAX, amount);
        }
    }
}
