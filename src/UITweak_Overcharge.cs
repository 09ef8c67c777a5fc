/*
 * Recolors the overcharge round bar and a legacy numeric overcharge readout, and can turn the
 * legacy icon into a fill bar. Start keeps one live instance and takes the round bar from its own
 * object. It searches the scene, inactive objects included, for OverchargeUI, and stops early if
 * either is missing, leaving the legacy fields unset. Update recolors the round bar whenever it
 * exists, then shows or hides the legacy readout by setting. While the readout is shown, Update
 * recolors it and fills the icon from the grab beam's overcharge value.
 */
using HarmonyLib;
using Photon.Pun;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks
{
    public class UITweak_Overcharge : MonoBehaviour
    {
        /// <summary>
        /// Assigned by the first instance even when Start stops early; later copies destroy
        /// themselves.
        /// </summary>
        public static UITweak_Overcharge instance;

        public const string colorSign = "#ff0000";
        public const string colorNum = "#ff0700";
        public const string colorMax = "#fc0000";
        public const string colorRoundBar = "#ff00004b";

        private OverchargeUI overchargeUI;
        private OverchargeRoundBarUI roundBarUI;

        // visuals
        Image sign, signBackground;
        TextMeshProUGUI numText, numTextMax;

        void Start()
        {
            if (instance != null)
            {
                Destroy(this);

                return;
            }

            instance = this;

            roundBarUI = GetComponent<OverchargeRoundBarUI>();
            if (!roundBarUI)
            {
                return;
            }

            // Searched scene-wide rather than on this object, with true so that an inactive
            // readout is still found.
            overchargeUI = FindObjectOfType<OverchargeUI>(true);
            if (!overchargeUI)
            {
                return;
            }

            numText = overchargeUI.GetComponent<TextMeshProUGUI>();
            numTextMax = overchargeUI.transform.Find("OverchargeMax").GetComponent<TextMeshProUGUI>();
            sign = overchargeUI.transform.Find("Icon").GetComponent<Image>();
            sign.fillAmount = 1;
            sign.fillMethod = Image.FillMethod.Vertical;
            sign.type = Image.Type.Filled;

            // Backdrop clone made while fill is 1; its fill never changes and it sits first among
            // its siblings, so it draws behind the icon as a full ghost.
            signBackground = Instantiate(sign.gameObject, sign.gameObject.transform.parent).GetComponent<Image>();
            signBackground.gameObject.name = "Overcharge Sign Background";
            signBackground.gameObject.transform.SetSiblingIndex(0);
            signBackground.color = Color.clear;
        }

        void Update()
        {
            if (roundBarUI)
            {
                roundBarUI.originalColor = Helpers.ToColor(Plugin.OverchargeUIRoundBarColor.Value, colorRoundBar);
            }

            if (!overchargeUI)
            {
                return;
            }

            // Hiding returns before any legacy recolor, so the sign and text fields are used only
            // while the readout is shown.
            if (!Plugin.OverchargeUIShowLegacy.Value)
            {
                overchargeUI.gameObject.SetActive(false);
                
                return;
            }
            else
            {
                overchargeUI.gameObject.SetActive(true);
            }

            sign.color = Helpers.ToColor(Plugin.OverchargeUILegacySignColor.Value, colorSign);
                // Icon tint at one tenth of its alpha.
                signBackground.color = sign.color * new Color(1, 1, 1, 0.1f);

            numText.color = Helpers.ToColor(Plugin.OverchargeUILegacyColor.Value, colorNum);
            numTextMax.color = (Plugin.OverchargeUILegacyMatchSlash.Value) ? Helpers.ToColor(Plugin.OverchargeUILegacyColor.Value, colorNum) : Helpers.ToColor(Plugin.OverchargeUILegacyMaxColor.Value, colorMax);
            // Replaces the named color red in the max text markup with the configured value.
            numTextMax.text = numTextMax.text.Replace("red", Plugin.OverchargeUILegacyMaxColor.Value);

            // force show the overcharge round bar UI because a sustained overcharge will put it on a delay, which is easier to tell when it mispredicts when overcharge will run out
            if (PhysGrabber.instance.physGrabBeamOverChargeFloat > 0 && roundBarUI && !roundBarUI.roundBarBG.enabled)
            {
                // Only turns the background on; nothing here switches it off again.
                roundBarUI.roundBarBG.enabled = true;
            }

            if (Plugin.OverchargeUILegacySignAsBar.Value)
            {
                // The overcharge value is used directly as the fraction, so 0.5 maps to 0.03 + 0.5
                // × 0.93 = 0.495, and 1 or more shows a full icon.
                sign.fillAmount = NormalizeFillAmount(PhysGrabber.instance.physGrabBeamOverChargeFloat);
            }
            else
            {
                sign.fillAmount = 1;
            }
        }

        const float VISUAL_SIGN_MIN = 0.03f;
        const float VISUAL_SIGN_MAX = 0.96f;
        /// <summary>
        /// Same clamp-and-lerp as the other readouts, but a partial value tops out at 0.96.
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

            return Mathf.Lerp(VISUAL_SIGN_MIN, VISUAL_SIGN_MAX, amount);
        }
    }
}
