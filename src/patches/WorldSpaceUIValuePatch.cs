/*
 * Recolours and animates the floating price/value text. A postfix on Show sets the cost colour,
 * or, for a valuable, counts the shown dollar amount toward its current value. The text is
 * coloured by how much of its original value remains. All shown values share one pair of static
 * counters, and the Update postfix resets them to 0 once the popup's timer has run out, so the
 * next popup counts up from zero.
 */
using HarmonyLib;
using RepoHUDTweaks.compatibilityPatches;
using UnityEngine;

namespace RepoHUDTweaks.patches;

[HarmonyPatch(typeof(WorldSpaceUIValue))]
class WorldSpaceUIValuePatch {
    public const string VALUE_COLOR = "#00a825";
    public const string COST_COLOR  = "#f13337";

    /// <summary>
    /// These counters are shared by every popup rather than kept per object.
    /// </summary>
    private static float currentDisplayValue = 0f;
    private static float targetDisplayValue  = 0f;

    [HarmonyPatch(nameof(WorldSpaceUIValue.Update))]
    [HarmonyPostfix]
    private static void UpdateP(ref WorldSpaceUIValue __instance) {
        if (__instance.showTimer <= 0f) {
            currentDisplayValue = 0f;
            targetDisplayValue  = 0f;
        }
    }

    /// <summary>
    /// The parameter type list picks the one Show overload that takes a grab object, an int, a bool
    /// and a Vector3.
    /// </summary>
    [HarmonyPatch(nameof(WorldSpaceUIValue.Show), [ typeof(PhysGrabObject), typeof(int), typeof(bool), typeof(Vector3) ])]
    [HarmonyPostfix]
    private static void ShowP(ref PhysGrabObject _grabObject, ref bool _cost) {
        if (!Plugin.WorldSpaceValueUIEnablePatch.Value)
            return;

        if (_cost) {
            HandleCost();
        } else {
            HandleValue(_grabObject.GetComponent<ValuableObject>());
        }
    }

    private static void HandleCost() {
        if (WorldSpaceUIValue.instance == null)
            return;

        WorldSpaceUIValue.instance.text.color = Helpers.ToColor(Plugin.WorldSpaceValueUIColorCost.Value, COST_COLOR);
    }

    /// <summary>
    /// Each call moves the shown amount one step toward the target. Speed × deltaTime is the lerp
    /// factor: with current 0, target 1000, speed 5 and a 0.02 s frame, the factor is 0.1, so the
    /// shown amount becomes 100. Speed 0 jumps straight to the target.
    /// </summary>
    private static void HandleValue(ValuableObject valuable) {
        if (valuable == null)
            return;

        float dollarCurrent    = valuable.dollarValueCurrent;
        float dollarOriginal   = valuable.dollarValueOriginal;
        // The ratio is clamped to 0..1, so a value above its original still counts as full.
        float dollarProgress   = Mathf.Clamp01(dollarCurrent / dollarOriginal);
        targetDisplayValue     = dollarCurrent;

        // Determine interpolation speed
        float speed = currentDisplayValue < targetDisplayValue
            ? Plugin.WorldSpaceValueUICountUpTime.Value
            : Plugin.WorldSpaceValueUICountDownTime.Value;

        // Lerp towards target
        if (speed == 0f) {
            currentDisplayValue = targetDisplayValue;
        }
        else {
            currentDisplayValue = Mathf.Lerp(currentDisplayValue, targetDisplayValue, speed * Time.deltaTime);
        }

        // Snap if close enough
        if (Mathf.Abs(currentDisplayValue - targetDisplayValue) < 0.2f || targetDisplayValue <= 0f) {
            currentDisplayValue = targetDisplayValue;
        }

        // Keep color same as it was previously using dollarProgress
        WorldSpaceUIValue.instance.text.color = GetColorFromProgress(dollarProgress);
        WorldSpaceUIValue.instance.text.text = $"${SemiFunc.DollarGetString((int)currentDisplayValue)}";
    }

    /// <summary>
    /// Progress is mapped to 0..1 in two halves: 0.2..0.67 covers 0..0.5 and 0.67..1 covers 0.5..1.
    /// For example, 0.835 gives 0.5 + 0.25 = 0.75, which is halfway from the med colour to the max
    /// colour. 0.435 gives 0.25, which is halfway from min to med. Anything at 0.2 or below is the
    /// min colour.
    /// </summary>
    public static Color GetColorFromProgress(float progress) {
        // Breakpoints: 0.2 (min), 0.67 (med), 1.0 (max)

        float colorProgress = 0.5f * Mathf.InverseLerp(0.67f, 1f, progress);
        colorProgress += 0.5f * Mathf.InverseLerp(0.2f, 0.67f, progress);

        if (colorProgress >= 0.5f) {
            // Between med and max (progress from 0.67 to 1.0)
            return Color.Lerp(Helpers.ToColor(Plugin.WorldSpaceValueUIColorMed.Value, VALUE_COLOR),
                              Helpers.ToColor(Plugin.WorldSpaceValueUIColorMax.Value, VALUE_COLOR),
                              (colorProgress - 0.5f) / 0.5f);
        } else {
            // Between min and med (progress from 0.2 to 0.67)
            return Color.Lerp(Helpers.ToColor(Plugin.WorldSpaceValueUIColorMin.Value, VALUE_COLOR),
                              Helpers.ToColor(Plugin.WorldSpaceValueUIColorMed.Value, VALUE_COLOR),
                              colorProgress / 0.5f);
        }
    }
}
