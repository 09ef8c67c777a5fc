/*
 * After each DirtFinderCounter update, sets the map's ambient light to the configured color. The
 * light is found once as the child named Light under the counter's parent. It is cached in a
 * static field shared by every counter.
 */
using HarmonyLib;
using UnityEngine;
using static RepoHUDTweaks.patches.AimPatch;

namespace RepoHUDTweaks.patches
{
    [HarmonyPatch(typeof(DirtFinderCounter))]
    class DirtFinderCounterPatch
    {
        public const string colorMapAmbientLight = "#00ff19";

        static Light mapAmbientLight;

        [HarmonyPatch(nameof(DirtFinderCounter.Update))]
        [HarmonyPostfix]
        static void Update(ref DirtFinderCounter __instance)
        {
            FetchStuff(__instance);

            if (mapAmbientLight)
            {
                mapAmbientLight.color = Helpers.ToColor(Plugin.MapAmbientColor.Value, colorMapAmbientLight);
            }
        }

        static void FetchStuff(DirtFinderCounter dfc)
        {
            // Unity's null check is also true for a destroyed light, so a replacement is looked
            // up.
            if (mapAmbientLight == null)
            {
                mapAmbientLight = dfc.transform.parent.Find("Light").GetComponent<Light>();
            }
        }
    }
}
