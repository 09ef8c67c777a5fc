/*
 * After each player controller update in a generated, non-menu level, adds optional control
 * shortcuts. Movement input ends a tumble once the game would otherwise allow movement. Jumping,
 * or sprinting while moving, clears a toggled crouch. The tumble branch returns early, so crouch
 * handling only happens when not tumbling.
 */
using HarmonyLib;

using UnityEngine;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(PlayerController))]
	class PlayerControllerPatch
	{
		/// <summary>
		/// Shorthands for the local avatar and its tumble component, read fresh on each access.
		/// </summary>
		static PlayerAvatar Self => PlayerAvatar.instance;
		static PlayerTumble Tumble => PlayerAvatar.instance.tumble;

		[HarmonyPatch("Update")]
		[HarmonyPostfix]
		static void UpdateP (ref PlayerController __instance)
		{
			if ( !LevelGenerator.Instance.Generated || SemiFunc.MenuLevel() ) return;

			// Any nonzero value on either movement axis counts as moving.
			bool currentUserIsWASDing = Mathf.Abs(SemiFunc.InputMovementX()) > 0 || Mathf.Abs(SemiFunc.InputMovementY()) > 0;

			// Tumble
			if ( Self.isTumbling ) {
				// WASD cancels tumbling immediately
				if ( Plugin.WASDCancelsTumbleImmediately.Value ) {

					// check if game considers player still able to move
					bool calculatedMovement = 
						__instance.tumbleInputDisableTimer <= 0f &&
            			!Tumble.tumbleOverride &&
						__instance.InputDisableTimer <= 0f;

					// The cancel is requested only when input is held and none of the game's
					// tumble or input blocks are active.
					if ( currentUserIsWASDing && calculatedMovement ) {
						Tumble.TumbleRequest(false, true);
					}
				}
				return;
			}

			// non tumble
			if ( Plugin.SpaceToExitCrouch.Value && __instance.toggleCrouch && __instance.JumpImpulse ) {
				__instance.toggleCrouch = false;
			}
			if ( Plugin.SprintToExitCrouch.Value && __instance.toggleCrouch && currentUserIsWASDing && SemiFunc.InputDown(InputKey.Sprint) &&
			     __instance.InputDisableTimer <= 0f ) {
				// Sprint clears the crouch only while moving and while input is not disabled.
				__instance.toggleCrouch = false;
			}
		}
	}
}
