/*
 * Before a valuable is destroyed over RPC, shows a world-space lost-value popup at its position
 * with its current dollar value. This happens only when the always-display option is on and the
 * RPC passes the master-only check.
 */
using HarmonyLib;

using UnityEngine;
using Photon.Pun;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(PhysGrabObjectImpactDetector))]
	class PhysGrabObjectImpactDetectorPatch
	{
		[HarmonyPatch("DestroyObjectRPC")]
		[HarmonyPrefix]
		static void DestroyObjectRPCP (ref PhysGrabObjectImpactDetector __instance, ref PhotonMessageInfo _info)
		{
			if ( !Plugin.WSUIVL_AlwaysDisplayWhenPossible.Value ) return;
			if ( !SemiFunc.MasterOnlyRPC(_info) ) return;
			if ( !__instance.valuableObject ) return;
			// skip if the current value is below 15% of the original value
			if ( __instance.valuableObject.dollarValueCurrent < __instance.valuableObject.dollarValueOriginal * 0.15f ) return;
			// The value is truncated to an int; e.g. 1234.9 shows as 1234.
			WorldSpaceUIParent.instance.ValueLostCreate(__instance.transform.position, (int)__instance.valuableObject.dollarValueCurrent);
		}
	}
}
