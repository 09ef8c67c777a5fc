/*
 * Recolors the crosshair for each aim state from plugin settings, once after Aim wakes and again
 * whenever Update is called. Update rewrites the color stored in every aim state. It then pushes
 * the color of the state matching the current one onto the crosshair image.
 */
using HarmonyLib;
using UnityEngine;
using static RepoHUDTweaks.patches.AimPatch;

namespace RepoHUDTweaks.patches
{
    [HarmonyPatch(typeof(Aim))]
    class AimPatch
    {
        [HarmonyPatch(nameof(Aim.Awake))]
        [HarmonyPostfix]
        static void AwakeP()
        {
            Update();
        }

        // also want to force update every about so often incase its changed
        public static void Update()
        {
            if (!Aim.instance || Aim.instance.aimStates.Count == 0)
                return;

            // Used when no state in the list matches the current one.
            Aim.AimState activeState = Aim.instance.defaultState;

            foreach (Aim.AimState aimState in Aim.instance.aimStates)
            {
                // If several entries share the current state, the last one wins.
                if (Aim.instance.currentState == aimState.State)
                {
                    activeState = aimState;
                }

                // States not listed below keep their stored color unchanged.
                switch(aimState.State)
                {
                    case Aim.State.Default:
                        // Passes the state's existing color as the fallback value for the
                        // configured one.
                        aimState.Color = Helpers.ToColor(Plugin.AimColorDefault.Value, aimState.Color);

                        break;
                    case Aim.State.Grabbable:
                        aimState.Color = Helpers.ToColor(Plugin.AimColorGrabbable.Value, aimState.Color);

                        break;
                    case Aim.State.Grab:
                        aimState.Color = Helpers.ToColor(Plugin.AimColorGrab.Value, aimState.Color);

                        break;
                    case Aim.State.Rotate:
                        aimState.Color = Helpers.ToColor(Plugin.AimColorRotate.Value, aimState.Color);

                        break;
                    case Aim.State.Climbable:
                        aimState.Color = Helpers.ToColor(Plugin.AimColorClimbable.Value, aimState.Color);

                        break;
                    case Aim.State.Climb:
                        aimState.Color = Helpers.ToColor(Plugin.AimColorClimb.Value, aimState.Color);

                        break;
                    case Aim.State.Disabled:
                        aimState.Color = Helpers.ToColor(Plugin.AimColorDisabled.Value, aimState.Color);

                        break;
                }
            }

            // setting current aim state
            Aim.instance.currentColor = Aim.instance.image.color = activeState.Color;
        }
    }
}
