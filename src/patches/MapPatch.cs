/*
 * Recolors the in-game map from configuration. When the map starts, all child mesh materials on
 * every wall, door and floor prefab are tinted. The same happens to the stairs and to the
 * inactive, truck, used and unexplored room pieces. The module graphic sprite and the background
 * are recolored too. Valuable markers get their color as each starts, and custom markers have
 * their color remapped before they are added. The public Update methods reapply the current
 * settings to markers and background already in the scene.
 */
using HarmonyLib;

using System.Collections.Generic;

using UnityEngine;

using TMPro;

namespace RepoHUDTweaks.patches
{
	[HarmonyPatch(typeof(Map))]
	public class MapPatch
	{
		/// <summary>
		/// Default hex colors, passed to ToColor alongside each configured value.
		/// </summary>
		public const string colorWall = "#077600";
		public const string colorFloor = "#004803";
		public const string colorInactiveWall = "#8e4000";
		public const string colorInactiveFloor = "#542400";
		public const string colorTruckWall = "#00797d";
		public const string colorTruckFloor = "#005154";
		public const string colorUsedWall = "#950001";
		public const string colorUsedFloor = "#4d0005";
		public const string colorUnexploredOutline = "#008908";
		public const string colorUnexplored = "#000000";

		public const string colorStairs = "#2aff37";
		public const string colorUnexploredGraphic = "#00bc09";
		/// <summary>
		/// Item and death-head defaults are compared with lowercase six-digit hex strings in
		/// ConvertCustomEntityColor, so their exact form matters.
		/// </summary>
		public const string colorObjectItem = "#00ffeb";
		public const string colorObjectValuable = "#ffd300";
		public const string colorObjectDeathHead = "#ff000e";
		public const string colorObjectDoor = "#45ff50";
		public const string colorObjectPlayer = "#72ff79";
		public const string colorObjectBacktrack = "#ffffff";

		public const string colorBackground = "#004f02";

		[HarmonyPatch("Start")]
		[HarmonyPostfix]
		static void StartP (ref Map __instance)
		{
			#region Walls
			// Doors and blocked doors share the wall color, so they go in the same list.
			List<GameObject> walls = new List<GameObject>();
			
			walls.Add(__instance.Wall1x1Object);
			walls.Add(__instance.Wall1x1DiagonalObject);
			walls.Add(__instance.Wall1x1CurveObject);
			
			walls.Add(__instance.Wall1x05Object);
			walls.Add(__instance.Wall1x05DiagonalObject);
			walls.Add(__instance.Wall1x05CurveObject);
			
			walls.Add(__instance.Wall1x025Object);
			walls.Add(__instance.Wall1x025DiagonalObject);

			walls.Add(__instance.Door1x1Object);
			walls.Add(__instance.Door1x05Object);
			walls.Add(__instance.Door1x1DiagonalObject);
			walls.Add(__instance.Door1x05DiagonalObject);
			walls.Add(__instance.Door1x2Object);
			walls.Add(__instance.Door1x1WizardObject);
			walls.Add(__instance.Door1x1ArcticObject);
			walls.Add(__instance.Door1x1MuseumObject);

			walls.Add(__instance.DoorBlockedObject);
			walls.Add(__instance.DoorBlockedWizardObject);
			walls.Add(__instance.DoorBlockedArcticObject);
			walls.Add(__instance.DoorDiagonalObject);
			#endregion
			#region Floors
			// Every floor variant is tinted with the one floor color.
			List<GameObject> floors = new List<GameObject>() {
				__instance.FloorObject1x1,
				__instance.FloorObject1x1Diagonal,
				__instance.FloorObject1x1Curve,
				__instance.FloorObject1x1CurveInverted,

				__instance.FloorObject1x05,
				__instance.FloorObject1x05Diagonal,
				__instance.FloorObject1x05Curve,
				__instance.FloorObject1x05CurveInverted,

				__instance.FloorObject1x025,
				__instance.FloorObject1x025Diagonal,
			};
			#endregion

			foreach ( GameObject mapObject in walls ) {
				ApplyColorToMeshRenderer(mapObject, Helpers.ToColor(Plugin.MapWallColor.Value, colorWall));
			}
			foreach ( GameObject mapObject in floors ) {
				ApplyColorToMeshRenderer(mapObject, Helpers.ToColor(Plugin.MapFloorColor.Value, colorFloor));
			}
			ApplyColorToMeshRenderer(__instance.StairsObject, Helpers.ToColor(Plugin.MapStairsColor.Value, colorStairs));
			ApplyColorToMeshRenderer(__instance.WallInactive, Helpers.ToColor(Plugin.MapInactiveWallColor.Value, colorInactiveWall));
			ApplyColorToMeshRenderer(__instance.FloorInactive, Helpers.ToColor(Plugin.MapInactiveFloorColor.Value, colorInactiveFloor));
			ApplyColorToMeshRenderer(__instance.WallTruck, Helpers.ToColor(Plugin.MapTruckWallColor.Value, colorTruckWall));
			ApplyColorToMeshRenderer(__instance.FloorTruck, Helpers.ToColor(Plugin.MapTruckFloorColor.Value, colorTruckFloor));
			ApplyColorToMeshRenderer(__instance.WallUsed, Helpers.ToColor(Plugin.MapUsedWallColor.Value, colorUsedWall));
			ApplyColorToMeshRenderer(__instance.FloorUsed, Helpers.ToColor(Plugin.MapUsedFloorColor.Value, colorUsedFloor));
			ApplyColorToMeshRenderer(__instance.RoomVolumeOutline, Helpers.ToColor(Plugin.MapUnexploredOutlineColor.Value, colorUnexploredOutline));
			ApplyColorToMeshRenderer(__instance.RoomVolume, Helpers.ToColor(Plugin.MapUnexploredColor.Value, colorUnexplored));
			// Only the first SpriteRenderer under the module prefab is recolored; since it is the
			// prefab, modules created from it afterwards carry that color.
			__instance.ModulePrefab.GetComponentInChildren<SpriteRenderer>().color = Helpers.ToColor(Plugin.MapUnexploredGraphicColor.Value, colorUnexploredGraphic);
			// The background is set last, through the same method used for later refreshes.
			UpdateBG();
		}

		static void ApplyColorToMeshRenderer (GameObject mapObject, Color color)
		{
			// Passing true includes renderers on inactive children, so hidden pieces are tinted as
			// well.
			MeshRenderer[] meshRenderers = mapObject.GetComponentsInChildren<MeshRenderer>(true);
			foreach ( MeshRenderer meshRenderer in meshRenderers ) {
				if ( meshRenderer == null ) continue;

				// Accessing material gives each renderer its own material instance rather than
				// changing the shared asset.
				meshRenderer.material.color = color;
			}
		}

		static Color ConvertCustomEntityColor (Color color)
		{
			// Only RGB is compared, lowercased with a leading #; e.g. a marker whose RGB hex is
			// 00FFEB becomes "#00ffeb" and matches colorObjectItem.
			string hex = "#" + ColorUtility.ToHtmlStringRGB(color).ToLower();
			if ( hex == colorObjectItem ) {
				return Helpers.ToColor(Plugin.MapObjectItemColor.Value, colorObjectItem);
			}
			else if ( hex == colorObjectDeathHead ) {
				return Helpers.ToColor(Plugin.MapObjectDeathHeadColor.Value, colorObjectDeathHead);
			}
			// Any other color passes through unchanged.
			return color;
		}

		/// <summary>
		/// The attribute's type overrides the class-level Map target, so this postfix runs on
		/// MapValuable.Start.
		/// </summary>
		[HarmonyPatch(typeof(MapValuable), "Start")]
		[HarmonyPostfix]
		static void MapValuable_StartP (ref MapValuable __instance)
		{
			__instance.spriteRenderer.color = Helpers.ToColor(Plugin.MapObjectValuableColor.Value, colorObjectValuable);
		}
		[HarmonyPatch("AddCustom")]
		[HarmonyPrefix]
		static void AddCustomP (ref Color color)
		{
			// As a prefix with a ref parameter, this replaces the color argument before the
			// original AddCustom receives it.
			color = ConvertCustomEntityColor(color);
		}

		/// <summary>
		/// Reapplies the valuable color to every MapValuable already in the scene, for settings
		/// changed after they started.
		/// </summary>
		public static void UpdateAllValuables ()
		{
			foreach ( MapValuable mapValuable in GameObject.FindObjectsOfType<MapValuable>() ) {
				mapValuable.spriteRenderer.color = Helpers.ToColor(Plugin.MapObjectValuableColor.Value, colorObjectValuable);
			}
		}
		public static void UpdateAllItems ()
		{
			// Runs each marker's stored custom color through the same remap and writes the result
			// to its sprite.
			foreach ( MapCustomEntity mapItem in GameObject.FindObjectsOfType<MapCustomEntity>() ) {
				mapItem.spriteRenderer.color = ConvertCustomEntityColor(mapItem.mapCustom.color);
			}
		}
		public static void UpdateBG ()
		{
			if ( !Map.Instance ) return;
			// The background is found by a fixed path below the map's parent object.
			MeshRenderer meshRenderer = Map.Instance.transform.parent.Find("Active/Player/Background").GetComponent<MeshRenderer>();
			if ( !meshRenderer ) return;
			meshRenderer.material.color = Helpers.ToColor(Plugin.MapBackgroundColor.Value, colorBackground);
		}
	}
}
