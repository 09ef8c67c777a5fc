/*
 * Adds a HUD tweak to the GoopUpgrades shield display. A Harmony postfix on ShieldUI.Start
 * attaches UITweak_GoopUpgrades_Shield to the same object, and a postfix on ShieldUI.Update
 * appends a configured label to the max text. The attached component finds its sibling text and
 * icon objects once in Start, and clones the icon as a faint background. From then on, each Update
 * recolours them from config and, when enabled, turns the icon into a vertical fill bar showing
 * current shield over max shield.
 */
using BepInEx;
using GoopUpgrades;
using HarmonyLib;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.compatibilityPatches;

class GoopUpgradesCompatibilityPatch {
    [HarmonyPatch(typeof(ShieldUI), "Start")]
    [HarmonyPostfix]
    private static void StartP(ref ShieldUI __instance) {
        __instance.gameObject.AddComponent<UITweak_GoopUpgrades_Shield>();
    }

    [HarmonyPatch(typeof(ShieldUI), "Update")]
    [HarmonyPostfix]
    private static void UpdateP(ref ShieldUI __instance) {
        // The label is added only when it is configured and the shield UI is visible.
        if (!string.IsNullOrEmpty(Plugin.GoopUpgrades_ShieldLabel.Value) && !__instance.isHidden) {
            __instance.textEnergyMax.text += Plugin.GoopUpgrades_ShieldLabel.Value;
        }
    }
}

/// <summary>
/// Only the first instance is kept: any later one removes itself in Start, so the static field
/// points to the first component that started.
/// </summary>
public class UITweak_GoopUpgrades_Shield : MonoBehaviour {
    public static UITweak_GoopUpgrades_Shield instance;

    public const string hexColorShieldSign = "#366dff";
    public const string hexColorShield     = "#366dff";
    public const string hexColorMaxShield  = "#0000ff";

    /// <summary>
    /// The fill is kept between these bounds for partial values, so a partly full bar never looks
    /// exactly empty or exactly full.
    /// </summary>
    private const float VISUAL_SHIELDSIGN_MIN = 0.015f;
    private const float VISUAL_SHIELDSIGN_MAX = 0.98f;

    private ShieldUI shieldUI;
    private PlayerShield shield;
    private Image shieldSign;
    private Image shieldSignBackground;
    private TextMeshProUGUI shieldText;
    private TextMeshProUGUI shieldTextMax;

    private bool initialized = false;

    private void Start() {
        if (instance != null)
        {
            // Destroy(this) removes only this component and leaves the ShieldUI object in place.
            Destroy(this);
            return;
        }
        instance = this;

        shieldUI                        = GetComponent<ShieldUI>();
        shieldText                      = GetComponent<TextMeshProUGUI>();
        shieldTextMax                   = transform.Find("ShieldMax").GetComponent<TextMeshProUGUI>();
        shieldSign                      = transform.Find("ShieldIcon").GetComponent<Image>();
        // The icon is switched to a Filled image with a vertical fill so that fillAmount can act
        // as the bar level.
        shieldSign.fillAmount           = 1f;
        shieldSign.fillMethod           = Image.FillMethod.Vertical;
        shieldSign.type                 = Image.Type.Filled;
        // The clone is moved to sibling index 0 so it is drawn behind the real icon and shows as
        // the empty part of the bar. It stays invisible until Update gives it a colour.
        shieldSignBackground            = Instantiate(shieldSign.gameObject, shieldSign.gameObject.transform.parent).GetComponent<Image>();
        shieldSignBackground.gameObject.name = "Shield Sign Background";
        shieldSignBackground.gameObject.transform.SetSiblingIndex(0);
        shieldSignBackground.color      = Color.clear;

        initialized = true;

        shield = PlayerAvatar.instance.gameObject.GetComponent<PlayerShield>();
    }

    private void Update() {
        if (!initialized)
            return;

        // Color correction
        shieldText.faceColor            = Color.white;
        shieldSign.color                = Helpers.ToColor(Plugin.GoopUpgrades_ShieldSignColor.Value, hexColorShieldSign);
        // The background uses the sign's colour at 10% of its alpha.
        shieldSignBackground.color      = shieldSign.color * new Color(1f, 1f, 1f, 0.1f);
        shieldTextMax.color             = Plugin.GoopUpgrades_ShieldMaxMatchSlash.Value
                                                ? Helpers.ToColor(Plugin.GoopUpgrades_ShieldColor.Value, hexColorShield)
                                                : Helpers.ToColor(Plugin.GoopUpgrades_ShieldMaxColor.Value, hexColorMaxShield);
        // Every literal "blue" in the max text is replaced with the configured max colour string.
        shieldTextMax.text              = shieldTextMax.text.Replace("blue", Plugin.GoopUpgrades_ShieldMaxColor.Value);

        // Color accounting for flashing
        if (shieldUI.flashColorTime > 0f) {
            shieldUI.originalTextColor  = Helpers.ToColor(Plugin.GoopUpgrades_ShieldColor.Value, hexColorShield);
        } else {
            shieldText.color            = Helpers.ToColor(Plugin.GoopUpgrades_ShieldColor.Value, hexColorShield);
        }

        // If the bar option is off, or there is no avatar or shield, the icon is drawn full.
        if (!Plugin.GoopUpgrades_ShieldPlusSignAsShieldBar.Value || !PlayerAvatar.instance || !shield) {
            shieldSign.fillAmount = 1f;
            return;
        }

        int currentShield = shield.shieldValue;
        int maxShield     = shield.shieldMax;
        // With no shield capacity (a max shield of 0) the sign is drawn empty.
        shieldSign.fillAmount = NormalizeFillAmount(maxShield > 0 ? (float)currentShield / maxShield : 0f);
    }

    /// <summary>
    /// Values of 0 or less map to exactly 0, and values of 1 or more map to exactly 1. Values in
    /// between are rescaled into 0.015..0.98. For example, 50 of 100 shield gives 0.5, which maps
    /// to 0.015 + 0.5 × 0.965 ≈ 0.4975.
    /// </summary>
    private float NormalizeFillAmount(float amount) {
        if (amount <= 0f)
            return 0f;

        if (amount >= 1f)
            return 1f;

        return Mathf.Lerp(VISUAL_SHIELDSIGN_MIN, VISUAL_SHIELDSIGN_MAX, amount);
    }
}
