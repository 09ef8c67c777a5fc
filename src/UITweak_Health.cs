/*
 * Recolors the health readout each frame from plugin settings and can turn its plus icon into a
 * vertical health bar. Start runs once on the object carrying HealthUI. It keeps a single live
 * instance, caches the number, the max text and the plus image, and clones the plus image into a
 * faint full-size backdrop. Update then rewrites the colors, sending the main text color through
 * HealthUI's originalTextColor while a flash is running. It also sets the plus fill from current
 * over max health through NormalizeFillAmount.
 */
using HarmonyLib;
using Photon.Pun;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks
{
    public class UITweak_Health : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to start; any later copy destroys itself in Start.
        /// </summary>
        public static UITweak_Health instance;

        public const string hexColorPlusSign = "#56ff6d";
        public const string hexColorHealth = "#56ff6d";
        public const string hexColorMaxHealth = "#008b20";

        HealthUI healthUI;
        Image plusSign, plusSignBackground;
        TextMeshProUGUI healthText, healthTextMax;
        /// <summary>
        /// Stays false until Start has cached every reference, so Update does nothing on a copy
        /// that destroyed itself.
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

            healthUI = GetComponent<HealthUI>();
            healthText = GetComponent<TextMeshProUGUI>();
            healthTextMax = transform.Find("HealthMax").GetComponent<TextMeshProUGUI>();
            plusSign = transform.Find("Plus").GetComponent<Image>();
            // Switches the icon to a vertical filled image so fillAmount can show a fraction of
            // it.
            plusSign.fillAmount = 1;
            plusSign.fillMethod = Image.FillMethod.Vertical;
            plusSign.type = Image.Type.Filled;
            
            // The clone copies the filled settings while fill is still 1, and nothing changes its
            // fill later, so it stays a full ghost of the icon; sibling index 0 draws it behind
            // the other children.
            plusSignBackground = Instantiate(plusSign.gameObject, plusSign.gameObject.transform.parent).GetComponent<Image>();
            plusSignBackground.gameObject.name = "Plus Sign Background";
            plusSignBackground.gameObject.transform.SetSiblingIndex(0);
            plusSignBackground.color = Color.clear;

            initialized = true;
        }

        void Update()
        {
            if (!initialized)
                return;

            healthText.faceColor = Color.white;

            plusSign.color = Helpers.ToColor(Plugin.HealthPlusSignColor.Value, hexColorPlusSign);
                // Same tint as the icon at a tenth of its alpha, so an opaque icon gives a
                // backdrop with alpha 0.1.
                plusSignBackground.color = plusSign.color * new Color(1, 1, 1, 0.1f);

            healthTextMax.color = (Plugin.HealthMaxMatchSlash.Value) ? Helpers.ToColor(Plugin.HealthColor.Value, hexColorHealth) : Helpers.ToColor(Plugin.HealthMaxColor.Value, hexColorMaxHealth);
            // Swaps the default max color inside the text's rich-text markup for the configured
            // value.
            healthTextMax.text = healthTextMax.text.Replace(hexColorMaxHealth, Plugin.HealthMaxColor.Value);
            
            // updated in healthUI with alpha, needs to be visible at all times
            if (healthUI.flashColorTime > 0)
            {
                // flashColorTime cycle will be less than within update
                healthUI.originalTextColor = Helpers.ToColor(Plugin.HealthColor.Value, hexColorHealth);
            }
            else
            {
                healthText.color = Helpers.ToColor(Plugin.HealthColor.Value, hexColorHealth);
            }

            if (Plugin.HealthPlusSignAsHealthBar.Value && PlayerAvatar.instance && PlayerAvatar.instance.playerHealth && !PlayerAvatar.instance.isDisabled)
            {
                int playerHealth = PlayerAvatar.instance.playerHealth.health;
                int playerHealthMax = PlayerAvatar.instance.playerHealth.maxHealth;

                // Example: 50 of 100 health gives 0.5, which NormalizeFillAmount maps to 0.03 +
                // 0.5 × 0.95 = 0.505.
                plusSign.fillAmount = NormalizeFillAmount((float)playerHealth / playerHealthMax);
            }
            else
            {
                plusSign.fillAmount = 1;
            }
        }

        const float VISUAL_PLUSSIGN_MIN = 0.03f;
        const float VISUAL_PLUSSIGN_MAX = 0.98f;
        /// <summary>
        /// Maps a 0..1 fraction onto 0.03..0.98 so any partial value leaves a visible sliver and
        /// never looks full; 0 or less gives exactly 0 and 1 or more gives exactly 1.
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

            return Mathf.Lerp(VISUAL_PLUSSIGN_MIN, VISUAL_PLUSSIGN_MAX, amount);
        }
    }
}
