// Stand-in for the one member of the HarmonyX build that BepInEx ships and Lib.Harmony lacks:
// Harmony.PatchAll(Type), which applies the patches of a single class.
using System;

namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}
