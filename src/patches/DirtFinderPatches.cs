/*
 * Recolors map markers from plugin settings: the player graphic after DirtFinderMapPlayer wakes,
 * each door target after it starts, and the backtrack trail after MapBacktrack starts. The public
 * Update methods can also be called on their own to reapply colors to objects already in the
 * scene.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace RepoHUDTweaks.patches
{
    public class DirtFinderPatches
    {
        [HarmonyPatch(typeof(DirtFinderMapPlayer), "Awake")]
        [HarmonyPostfix]
        static void DFMP_AwakeP()
        {
            UpdatePlayer();
        }

        public static void UpdatePlayer()
        {
            if (!DirtFinderMapPlayer.Instance)
                return;

            DirtFinderMapPlayer.Instance.transform.Find("Player Graphic").GetComponent<SpriteRenderer>().color
                = Helpers.ToColor(Plugin.MapObjectPlayerColor.Value, MapPatch.colorObjectPlayer);
        }

        [HarmonyPatch(typeof(DirtFinderMapDoorTarget), "Start")]
        [HarmonyPostfix]
        static void DFMDT_StartP(ref DirtFinderMapDoorTarget __instance)
        {
            UpdateDoorTarget(__instance);
        }

        public static void UpdateAllDoorTargets()
        {
            // Covers door targets that already ran Start before a setting changed.
            foreach (DirtFinderMapDoorTarget dfmdt in UnityEngine.Object.FindObjectsOfType<DirtFinderMapDoorTarget>())
            {
                UpdateDoorTarget(dfmdt);
            }
        }

        private static void UpdateDoorTarget(DirtFinderMapDoorTarget target)
        {
            foreach (MeshRenderer mr in target.GetComponentsInChildren<MeshRenderer>(true))
            {
                // Reading material gives each renderer its own material copy, so only this door's
                // meshes change.
                mr.material.color = Helpers.ToColor(Plugin.MapObjectDoorColor.Value, MapPatch.colorObjectDoor);
            }
        }

        [HarmonyPatch(typeof(MapBacktrack), "Start")]
        [HarmonyPostfix]
        static void MB_StartP(ref MapBacktrack __instance)
        {
            UpdateBacktrack(__instance);
        }

        /// <summary>
        /// Spreads a gradient over the trail points by index, so five points get factors 0, 0.25,
        /// 0.5, 0.75 and 1 from the start color to the end color.
        /// </summary>
        public static void UpdateBacktrack(MapBacktrack mb)
        {
            Color GetLerp(int index, int count)
            {
                Color startColor = Helpers.ToColor(Plugin.MapObjectBacktrackColorStart.Value, MapPatch.colorObjectBacktrack);
                Color endColor = Helpers.ToColor(Plugin.MapObjectBacktrackColorEnd.Value, MapPatch.colorObjectBacktrack);

                return Color.Lerp(startColor, endColor, (float)index/count);
            }

            // A null argument falls back to the first MapBacktrack found in the scene.
            if (mb == null)
            {
                mb = UnityEngine.Object.FindObjectOfType<MapBacktrack>();
            }

            if (mb == null)
                return;

            for (int i = 0; i < mb.points.Count; i++)
            {
                Color color = GetLerp(i, mb.points.Count - 1);

                mb.points[i].spriteRenderer.color = color;
            }
        }
    }
}
