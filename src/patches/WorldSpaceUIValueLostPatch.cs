/*
 * Restyles the floating "value lost" popup when it starts. The lost amount is placed between two
 * configured breakpoints. Colour, scale and display time are then taken from the lower breakpoint,
 * or blended toward the next higher one when interpolation is enabled. Every breakpoint reads its
 * ConfigEntry values at the time of use, so config edits apply to the next popup.
 */
using BepInEx.Configuration;
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RepoHUDTweaks.patches;

[HarmonyPatch(typeof(WorldSpaceUIValueLost))]
class WorldSpaceUIValueLostPatch {
    public const string VALUE_LOST_COLOR = "#f13337";
    public class ValueBreakpoint {
        public ConfigEntry<string> color;
        public ConfigEntry<float>  scale;
        public ConfigEntry<float>  time;
        public ValueBreakpoint(ConfigEntry<string> _color, ConfigEntry<float> _scale, ConfigEntry<float> _time) {
            color = _color;
            scale = _scale;
            time  = _time;
        }
    }
    /// <summary>
    /// Entries run from the highest key down to 0, and GetBreakpoint depends on being enumerated in
    /// that order.
    /// </summary>
    public static Dictionary<float, ValueBreakpoint> valueBreakpoints = new() {
        { 50000f, new(Plugin.WSUIVL_Color50000, Plugin.WSUIVL_Scale50000, Plugin.WSUIVL_Timer50000) },
        { 10000f, new(Plugin.WSUIVL_Color10000, Plugin.WSUIVL_Scale10000, Plugin.WSUIVL_Timer10000) },
        { 5000f,  new(Plugin.WSUIVL_Color5000,  Plugin.WSUIVL_Scale5000,  Plugin.WSUIVL_Timer5000)  },
        { 1000f,  new(Plugin.WSUIVL_Color1000,  Plugin.WSUIVL_Scale1000,  Plugin.WSUIVL_Timer1000)  },
        { 0f,     new(Plugin.WSUIVL_Color0,     Plugin.WSUIVL_Scale0,     Plugin.WSUIVL_Timer0)     }
    };

    /// <summary>
    /// Returns the breakpoint the value reached, the next higher one, and the position between
    /// them. For 7500, the 50000 and 10000 entries are skipped, and 5000 matches, which gives
    /// (5000, 10000, 0.5). For values of 50000 or more, both breakpoints are the 50000 entry. For 0
    /// or less, both are the 0 entry with position 0.
    /// </summary>
    private static (ValueBreakpoint, ValueBreakpoint, float) GetBreakpoint(float value) {
        if (value <= 0f) {
            return (valueBreakpoints.Last().Value, valueBreakpoints.Last().Value, 0.0f);
        }

        ValueBreakpoint prev = valueBreakpoints.First().Value;
        // float.MaxValue stands in as the upper bound above the highest key, so InverseLerp gives
        // about 0 for very large losses.
        float prevKey = float.MaxValue;
        foreach (var entry in valueBreakpoints) {
            // If it's a match for or higher than a breakpoint, return the pair
            if (value >= entry.Key) {
                return (entry.Value, prev, Mathf.InverseLerp(entry.Key, prevKey, value));
            }
            prev = entry.Value;
            prevKey = entry.Key;
        }
        return (prev, prev, 0.0f);
    }

    [HarmonyPatch(nameof(WorldSpaceUIValueLost.Start))]
    [HarmonyPostfix]
    private static void StartP(WorldSpaceUIValueLost __instance) {
        if (!Plugin.WSUIVL_EnablePatch.Value)
            return;

        var (reached, above, lerpvalue) = GetBreakpoint(__instance.value);

        __instance.textColor = Plugin.WSUIVL_InterpolateColor.Value
            ? Color.Lerp(Helpers.ToColor(reached.color.Value, VALUE_LOST_COLOR), Helpers.ToColor(above.color.Value, VALUE_LOST_COLOR), lerpvalue)
            : Helpers.ToColor(reached.color.Value, VALUE_LOST_COLOR);

        var scale = Plugin.WSUIVL_InterpolateScale.Value
            ? Mathf.Lerp(reached.scale.Value, above.scale.Value, lerpvalue)
            : reached.scale.Value;
        // The scale is written both to the popup's own field and to the transform, so it takes
        // effect right away.
        __instance.scale = Vector3.one * scale;
        __instance.transform.localScale = __instance.scale;

        __instance.timer = Plugin.WSUIVL_InterpolateTimer.Value
            ? Mathf.Lerp(reached.time.Value, above.time.Value, lerpvalue)
            : reached.time.Value;
    }
}
