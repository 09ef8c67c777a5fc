/*
 * Takes over the hurt vignette's per-frame update when health-based mode is on. The vignette gets
 * the configured color and is hidden at full health or while disabled, unless those cases are
 * allowed. It is scaled between two configured sizes by the health fraction. With the mode off,
 * only the color is set and the original update runs.
 */
using HarmonyLib;

using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(HurtVignette))]
	class HurtVignettePatch
	{
		[HarmonyPatch("Update")]
		[HarmonyPrefix]
		static bool UpdateP (ref HurtVignette __instance)
		{
			// Returning false skips the original update entirely outside a generated level, in a
			// menu, or with no local avatar.
			if ( !LevelGenerator.Instance.Generated || SemiFunc.MenuLevel() ) return false;
			if ( PlayerAvatar.instance == null ) return false;
			
			__instance.activeColor = Helpers.ToColor(Plugin.HurtVignetteColor.Value, __instance.activeColor);
			if ( Plugin.HurtVignetteHealthBased.Value && PlayerAvatar.instance.playerHealth ) {
				// Health is cast to float before dividing so the fraction is not truncated; e.g.
				// 25 of 100 gives 0.25.
				float healthScale = ( (float)PlayerAvatar.instance.playerHealth.health / PlayerAvatar.instance.playerHealth.maxHealth );
				float max = Mathf.Max(Plugin.HurtVignetteHealthBasedScaleMax.Value, Plugin.HurtVignetteHealthBasedScaleMin.Value);
				float min = Mathf.Min(Plugin.HurtVignetteHealthBasedScaleMax.Value, Plugin.HurtVignetteHealthBasedScaleMin.Value);
				if ( ( healthScale >= 1.0f && !Plugin.HurtVignetteAtMaxHealth.Value ) || ( PlayerAvatar.instance.isDisabled && !Plugin.HurtVignetteWhileDead.Value ) ) {
					// Multiplying by Color.clear zeroes every channel, leaving the image fully
					// transparent.
					__instance.image.color *= Color.clear;
				}
				else {
					__instance.image.color = __instance.activeColor;
				}
				// Min and max are sorted above, so swapped settings still work; with min 1, max 2
				// and health 0.25, the scale is 1.25.
				__instance.rectTransform.localScale = Vector3.one * Mathf.Lerp(min, max, healthScale);
				return false;
			}
			// True lets the original update run with the recolored activeColor.
			return true;
		}

		// overwrite Base Game's vanilla vignette
		public static void SpoofLerp ()
		{
			if ( !HurtVignette.instance ) return;
			HurtVignette.instance.lerp = 0.5f;
		}
	}
}
