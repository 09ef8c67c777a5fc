/*
 * Loads a game folder through Host, builds the scene and runs 360 frames, then makes a set of
 * one-off game calls and runs one more frame. After that it reads the HUD, map and world objects
 * and prints one numbered line per job. Every read goes through the local helpers. Find picks the
 * first matching object, inactive ones included. Hex, Mesh, Gradient and Sign turn colours into
 * RGBA hex strings, and Print numbers each line. Order matters: some values are captured before a
 * call that overwrites them, and frames run only where Start or Update must act on new state.
 */
using System;
using System.IO;
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Starts the game on the stand-ins in a folder (default: ./run), plays six seconds of it, and
// prints for each job of the plugin what the HUD then holds.
string folder = Path.GetFullPath(args.Length > 0 ? args[0] : "run");
Host.Load(folder);
Host.CreateScene();
// 360 frames of 1/60 s advance Time.time to about 6 s. Each behaviour's Start runs in the first of
// them, and the Updates then rewrite the HUD texts every frame.
Engine.RunFrames(360, 1f / 60f);

// The game's one-off calls: a message, the cart's readouts, the walkie, a valuable losing $200 to a
// knock, and another broken for good by the master client.
Find<BigMessageUI>().BigMessage("EXTRACTION POINT COMPLETED", Color.white);
Find<VehicleUI>().ShowSpeed(42f);
Find<VehicleUI>().ShowValuableBoxValue(1234);
// The ?. skips the call when no WalkieController is in the scene, because Find then returns null.
Find<Omni.WalkieTalkie.WalkieTalkiePlugin.WalkieController>()?.TryCreateBatteryUi();
// default puts the popup at the origin. ValueLostCreate only adds the object; its "-$" text is
// written by its Start in the next frame.
WorldSpaceUIParent.instance.ValueLostCreate(default, 200);
// SenderIsMasterClient true is what SemiFunc.MasterOnlyRPC checks, so a master-only guard on this
// call passes.
Host.Valuable("Valuable Clock", 5000f, 4000f).GetComponent<PhysGrabObjectImpactDetector>()
    .DestroyObjectRPC(new PhotonMessageInfo { SenderIsMasterClient = true });
// One frame after the one-off calls lets new objects run Start and every HUD element run Update
// once, so the readings below show the state after those calls.
Engine.RunFrame(1f / 60f);

Console.WriteLine($"Config files: {Path.Combine(folder, "BepInEx", "config")}, {Path.Combine(folder, "persistent")}");
HealthUI health = Find<HealthUI>();
Print(3, $"Health UI: \"{health.Text.text}\" {Hex(health.Text.color)}, max \"{health.textMaxHealth.text}\" {Hex(health.textMaxHealth.color)}, {Sign(health, "Plus")}");
EnergyUI energy = Find<EnergyUI>();
Print(4, $"Stamina UI: \"{energy.Text.text}\" {Hex(energy.Text.color)}, max \"{energy.textEnergyMax.text}\" {Hex(energy.textEnergyMax.color)}, {Sign(energy, "Zap")}");
TumbleUI tumble = Find<TumbleUI>();
Print(5, $"Tumble UI: exit {Hex(tumble.canExitColor1)}/{Hex(tumble.canExitColor2)}, stunned {Hex(tumble.canNotExitColor1)}/{Hex(tumble.canNotExitColor2)}, frame {tumble.updateTime:0.0000} s, in {tumble.introSpeed}, out {tumble.outroSpeed}");
Transform wings = Find<TumbleWingsUI>().transform;
// The paths match the children TumbleWingsUI makes in Awake. Wing Left holds no RawImage itself,
// so the colour comes from the first one found below it, inactive ones included.
Print(6, $"Tumble Wings UI: bar {Hex(wings.Find("Bar/Tumble Wings Bar").GetComponent<RawImage>().color)}, holder {Hex(wings.Find("Bar/Holder Left").GetComponent<TextMeshProUGUI>().color)}, wing {Hex(wings.Find("Bar/Wing Left").GetComponentsInChildren<RawImage>(true)[0].color)}");
Print(7, $"Haul UI: \"{Find<HaulUI>().Text.text}\" {Hex(Find<HaulUI>().Text.color)}");
Print(8, $"Goal UI: \"{Find<GoalUI>().Text.text}\" {Hex(Find<GoalUI>().Text.color)}");
Print(9, $"Controls: tumbling {PlayerAvatar.instance.isTumbling}, crouch toggled {PlayerController.instance.toggleCrouch}");
// aimStates holds one entry per Aim.State value in enum order, so the list runs from Default to
// Disabled.
Print(10, $"Crosshair: {string.Join(", ", Aim.instance.aimStates.Select(s => $"{s.State} {Hex(s.Color)}"))}; showing {Hex(Aim.instance.image.color)}");
HurtVignette vignette = HurtVignette.instance;
Print(11, $"Hurt vignette: colour {Hex(vignette.activeColor)}, image {Hex(vignette.image.color)}, scale {vignette.rectTransform.localScale.x:0.00}");
WorldSpaceUIValue value = WorldSpaceUIValue.instance;
// Captured before Show, which overwrites both text and colour. Show(null, 500, true, ...) then
// gives the cost look, "$500" in the cost colour. It is read back with no frame in between, so
// Update's timer cannot blank it.
string valueText = $"\"{value.text.text}\" {Hex(value.text.color)}";
value.Show(null, 500, true, default);
Print(12, $"Value UI: valuable {valueText}, shop cost \"{value.text.text}\" {Hex(value.text.color)}");
// Only active WorldSpaceUIValueLost objects are listed. The one made above has lived one frame, so
// unless something changed its 3 s timer it shows 3 - 1/60 ≈ 2.98 s left.
Print(13, "Value lost UI: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<WorldSpaceUIValueLost>()
    .Select(lost => $"${lost.value} {Hex(lost.textColor)} scale {lost.scale.x:0.00} {lost.timer:0.00} s left")));
ItemInfoUI info = ItemInfoUI.instance;
// Read before the flashlight is grabbed, so this is whatever the item info text held up to now.
string heldText = info.Text.text;
PhysGrabObject flashlight = Host.Spawn<PhysGrabObject>("Flashlight");
flashlight.gameObject.AddComponent<ItemBattery>().batteryLife = 42.3f;
// With a non-valuable object grabbed, PhysGrabber.Update calls ItemInfoText with the object's name
// every frame; the two frames below let that run.
PhysGrabber.instance.grabbedPhysGrabObject = flashlight;
Engine.RunFrames(2, 1f / 60f);
string itemText = $"\"{info.Text.text}\" {Gradient(info.Text.colorGradient)}";
// enemy true skips restoring originalGradient, so the gradient read next is the one left in place
// for an enemy message.
info.ItemInfoText(null, "Enemy", true);
Print(14, $"Item info UI: valuable \"{heldText}\", item {itemText}, enemy {Gradient(info.Text.colorGradient)}");
OverchargeRoundBarUI ring = Find<OverchargeRoundBarUI>();
OverchargeUI overcharge = Find<OverchargeUI>();
// The legacy counter's texts are printed only when its object is active; otherwise the line says
// hidden.
Print(15, $"Overcharge UI: ring {Hex(ring.roundBarBG.color)} shown {ring.roundBarBG.enabled}, legacy " + (overcharge.gameObject.activeSelf
    ? $"\"{overcharge.Text.text}\" {Hex(overcharge.Text.color)}, max \"{overcharge.textOverchargeMax.text}\" {Hex(overcharge.textOverchargeMax.color)}, {Sign(overcharge, "Icon")}"
    : "hidden"));
Map map = Map.Instance;
// Background and Light are looked up from the map's parent, where Map.Awake and
// DirtFinderCounter.Awake put them. points[^1] is the last of the backtrack points.
Print(16, $"Map: wall {Mesh(map.Wall1x1Object)}, floor {Mesh(map.FloorObject1x1)}, stairs {Mesh(map.StairsObject)}, extraction {Mesh(map.WallInactive)}/{Mesh(map.WallTruck)}/{Mesh(map.WallUsed)}, "
    + $"unexplored {Mesh(map.RoomVolume)} {Hex(map.ModulePrefab.GetComponentInChildren<SpriteRenderer>().color)}, valuable {Hex(Find<MapValuable>().spriteRenderer.color)}, "
    + $"item/death head {string.Join("/", UnityEngine.Object.FindObjectsOfType<MapCustomEntity>().Select(e => Hex(e.spriteRenderer.color)))}, "
    + $"player {Hex(DirtFinderMapPlayer.Instance.transform.Find("Player Graphic").GetComponent<SpriteRenderer>().color)}, door {Mesh(Find<DirtFinderMapDoorTarget>().gameObject)}, "
    + $"backtrack {Hex(Find<MapBacktrack>().points[0].spriteRenderer.color)}..{Hex(Find<MapBacktrack>().points[^1].spriteRenderer.color)}, "
    + $"background {Mesh(map.transform.parent.Find("Active/Player/Background").gameObject)}, ambient {Hex(map.transform.parent.Find("Light").GetComponent<Light>().color)}");
// If nothing rewrites them, ShowSpeed(42f) gives a dark "0" then "42" (3 digits), and
// ShowValuableBoxValue(1234) pads to 6 digits with a dark "00" before "1234".
Print(17, $"Vehicle UI: speed \"{Find<VehicleUI>().Text.text}\", box \"{Find<VehicleUI>().valuableBoxText.text}\"");
InventorySpot spot = Find<InventorySpot>();
Print(18, $"Inventory UI: slot {Hex(spot.GetComponent<RawImage>().color)}, number {Hex(spot.transform.Find("No Item").GetComponent<TextMeshProUGUI>().color)}, occupied {Hex(spot.transform.Find("Numbers").GetComponent<TextMeshProUGUI>().color)}");
StatsUI stats = Find<StatsUI>();
Print(19, $"Misc UI: currency \"{Find<CurrencyUI>().Text.text}\" {Hex(Find<CurrencyUI>().Text.color)}, mission {Hex(Find<MissionUI>().Text.color)}, "
    + $"mute {Hex(Find<ToggleMuteUI>().transform.Find("Icon").GetComponent<Image>().color)}, big message \"{Find<BigMessageUI>().Text.text}\" {Hex(Find<BigMessageUI>().Text.color)}, "
    + $"upgrades {Hex(stats.Text.color)}/{Hex(stats.transform.Find("StatsNumbers").GetComponent<TextMeshProUGUI>().color)}");
GoopUpgrades.ShieldUI shield = Find<GoopUpgrades.ShieldUI>();
// shield is tested through UnityEngine.Object's bool conversion, which is false when Find found
// nothing; the battery line below does the same.
Print(20, shield ? $"Goop Upgrades shield: \"{shield.Text.text}\" {Hex(shield.Text.color)}, max \"{shield.textEnergyMax.text}\" {Hex(shield.textEnergyMax.color)}, {Sign(shield, "ShieldIcon")}" : "Goop Upgrades: not loaded");
var battery = Find<Omni.WalkieTalkie.WalkieTalkiePlugin.WalkieBatteryUI>();
Print(21, battery ? $"Walkie Talkie battery UI: images shown {string.Join("/", battery.GetComponentsInChildren<Image>(true).Select(i => i.enabled))}" : "Walkie Talkie: not loaded");

// Inactive objects are included. With several matches, the first in scene creation order wins;
// with none, null comes back.
static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);

// Each channel is clamped to 0..1, scaled to 255 and rounded: Color(1f, 0.2f, 0.2f) gives
// "#FF3333FF".
static string Hex(Color color) => "#" + ColorUtility.ToHtmlStringRGBA(color);

// Takes the first MeshRenderer on the object or below it, inactive ones included; the call throws
// when there is none.
static string Mesh(GameObject gameObject) => Hex(gameObject.GetComponentInChildren<MeshRenderer>(true).material.color);

// Only the left edge of the gradient is shown, top then bottom.
static string Gradient(VertexGradient gradient) => $"{Hex(gradient.topLeft)}..{Hex(gradient.bottomLeft)}";

// A sign icon and its faint background copy: colours and fill.
static string Sign(Component ui, string name)
{
    // name is a child path under the UI, and a missing child makes this line throw.
    Image sign = ui.transform.Find(name).GetComponent<Image>();
    // The background part joins the colours of every Image whose name ends in "Background",
    // inactive ones included, with no separator, so it is empty when there is none.
    return $"sign {Hex(sign.color)} fill {sign.fillAmount:0.000}, background {string.Join("", ui.GetComponentsInChildren<Image>(true).Where(i => i.name.EndsWith("Background")).Select(i => Hex(i.color)))}";
}

// The job number is right-aligned in two characters, so " 3." and "10." line up.
static void Print(int job, string line) => Console.WriteLine($"{job,2}. {line}");
