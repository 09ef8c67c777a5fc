/*
 * Covers the remaining recoloured screens: the overcharge ring and legacy readout, the map's
 * geometry, objects and backdrop, the vehicle readouts, inventory slots, miscellaneous text, and
 * the Goop Upgrades and walkie-talkie add-ons. Most tests set Plugin values after Start, run
 * Frames and then read colours, text or fill from the components; some call game methods such as
 * ShowSpeed or BigMessage directly and assert straight after.
 */
using System.Linq;
using RepoHUDTweaks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class OtherUiTests
{
    [Fact]
    public void OverchargeUi_ColoursTheRing_AndShowsTheLegacyNumberOnlyWhenAsked()
    {
        Start();
        Plugin.OverchargeUIRoundBarColor.Value = "#10203040";
        (Plugin.OverchargeUILegacyColor.Value, Plugin.OverchargeUILegacyMaxColor.Value, Plugin.OverchargeUILegacySignColor.Value) = ("#102030", "#405060", "#708090");
        Plugin.OverchargeUILegacyLabel.Value = "OC";
        OverchargeUI legacy = Find<OverchargeUI>();
        Image ring = Find<OverchargeRoundBarUI>().roundBarBG;
        Frames(3);
        Assert.Equal("#10203040", Hex(ring.color));
        // The legacy number readout is hidden unless OverchargeUIShowLegacy is set.
        Assert.False(legacy.gameObject.activeSelf);

        Plugin.OverchargeUIShowLegacy.Value = true;
        Frames(2);
        // Showing the legacy readout does not hide the ring.
        Assert.True(ring.enabled);
        Assert.Equal("50", legacy.Text.text);
        Assert.Equal("<b><color=#405060>/</color></b>100OC", legacy.textOverchargeMax.text);
        // With the match-slash option at its default the max text takes the main colour, not the
        // max colour.
        Assert.Equal(("#102030FF", "#102030FF"), (Hex(legacy.Text.color), Hex(legacy.textOverchargeMax.color)));
        Assert.Equal("#708090FF", Hex(Child<Image>(legacy, "Icon").color));
        // 0.03 + 0.93 × 0.5 = 0.495.
        Assert.Equal(Mathf.Lerp(0.03f, 0.96f, 0.5f), Child<Image>(legacy, "Icon").fillAmount, 4);

        Plugin.OverchargeUILegacyMatchSlash.Value = false;
        Frames();
        Assert.Equal("#405060FF", Hex(legacy.textOverchargeMax.color));
    }

    [Fact]
    public void Map_ColoursTheGeometryWhenItStarts_AndTheScreensBackdropAndGlow()
    {
        // The backdrop colour is written into the file before load, unlike the other map colours,
        // which are set once the game is running.
        Start(beforeLoad: folder => Write(ConfigFile(folder, "Welvevio.PlayerTweaks.cfg"), "[Map Screen]\nScreen Backdrop Color = #A0B0C0\n"));
        (Plugin.MapWallColor.Value, Plugin.MapFloorColor.Value, Plugin.MapStairsColor.Value) = ("#102030", "#203040", "#304050");
        (Plugin.MapInactiveWallColor.Value, Plugin.MapTruckFloorColor.Value, Plugin.MapUsedWallColor.Value) = ("#405060", "#506070", "#607080");
        (Plugin.MapUnexploredOutlineColor.Value, Plugin.MapUnexploredColor.Value, Plugin.MapUnexploredGraphicColor.Value) = ("#708090", "#8090A0", "#90A0B0");
        Plugin.MapAmbientColor.Value = "#B0C0D0";
        Frames();

        Map map = Map.Instance;
        string Mesh(GameObject piece) => Hex(piece.GetComponentInChildren<MeshRenderer>(true).material.color);
        // The diagonal wall and the diagonal door both take the wall colour, which is why #102030
        // appears twice.
        Assert.Equal(new[] { "#102030FF", "#102030FF", "#203040FF", "#304050FF", "#405060FF", "#506070FF", "#607080FF", "#708090FF", "#8090A0FF" },
            new[] { map.Wall1x025DiagonalObject, map.DoorDiagonalObject, map.FloorObject1x025Diagonal, map.StairsObject, map.WallInactive,
                map.FloorTruck, map.WallUsed, map.RoomVolumeOutline, map.RoomVolume }.Select(Mesh));
        Assert.Equal("#90A0B0FF", Hex(map.ModulePrefab.GetComponentInChildren<SpriteRenderer>().color));
        Assert.Equal("#A0B0C0FF", Mesh(map.transform.parent.Find("Active/Player/Background").gameObject));
        Assert.Equal("#B0C0D0FF", Hex(Child<Light>(map.transform.parent, "Light").color));
    }

    [Fact]
    public void Map_ColoursItsObjects_AndRecoloursThemLiveWhenTheirSettingChanges()
    {
        Start();
        Plugin.MapObjectItemColor.Value = "#102030";
        Frames();
        MapCustomEntity[] entities = Object.FindObjectsOfType<MapCustomEntity>();
        // The first entity takes the item colour; the second keeps #FF000E until its own setting
        // changes below.
        Assert.Equal(new[] { "#102030FF", "#FF000EFF" }, entities.Select(entity => Hex(entity.spriteRenderer.color)));

        Plugin.MapObjectDeathHeadColor.Value = "#203040";
        Plugin.MapObjectValuableColor.Value = "#304050";
        (Plugin.MapObjectPlayerColor.Value, Plugin.MapObjectDoorColor.Value) = ("#405060", "#506070");
        (Plugin.MapObjectBacktrackColorStart.Value, Plugin.MapObjectBacktrackColorEnd.Value) = ("#000000", "#FFFFFF");
        // No frames run after these settings change, so each map object is recoloured immediately
        // by the change itself.
        Assert.Equal(new[] { "#102030FF", "#203040FF" }, entities.Select(entity => Hex(entity.spriteRenderer.color)));
        Assert.Equal("#304050FF", Hex(Find<MapValuable>().spriteRenderer.color));
        Assert.Equal("#405060FF", Hex(Child<SpriteRenderer>(DirtFinderMapPlayer.Instance, "Player Graphic").color));
        Assert.Equal("#506070FF", Hex(Find<DirtFinderMapDoorTarget>().GetComponentsInChildren<MeshRenderer>()[0].material.color));
        // The five backtrack points step evenly from start to end: 0, 0.25, 0.5, 0.75 and 1 of 255
        // round to 00, 40, 80, BF and FF.
        Assert.Equal(new[] { "#000000FF", "#404040FF", "#808080FF", "#BFBFBFFF", "#FFFFFFFF" },
            Find<MapBacktrack>().points.Select(point => Hex(point.spriteRenderer.color)));
    }

    [Fact]
    public void VehicleUi_ColoursSpeedAndBoxValue_WithoutRecolouringAColourNamedLikeTheGames()
    {
        Start();
        (Plugin.VehicleSpeedColor.Value, Plugin.VehicleSpeedLeadingZeroColor.Value, Plugin.VehicleSpeedLabelColor.Value) = ("#102030", "#203040", "yellow");
        (Plugin.VehicleDollarSignColor.Value, Plugin.VehicleDollarValueColor.Value, Plugin.VehicleDollarValueLeadingZeroColor.Value) = ("#304050", "#405060", "#506070");
        VehicleUI vehicle = Find<VehicleUI>();
        vehicle.ShowSpeed(42f);
        vehicle.ShowValuableBoxValue(1234);

        // The speed is padded to three digits, and only the padding zero takes the leading-zero
        // colour; the named colour "yellow" goes into the tag unchanged.
        Assert.Equal("<color=#203040>0</color><color=#102030>42</color><color=yellow>km/h</color>", vehicle.Text.text);
        // The box value is padded to six digits, so 1234 gets two coloured leading zeros.
        Assert.Equal("<color=#304050>$</color><color=#506070>00</color><color=#405060>1234</color>", vehicle.valuableBoxText.text);
    }

    [Fact]
    public void InventoryUi_ColoursSlotBackgroundAndNumbers()
    {
        Start();
        (Plugin.InventorySlotBgColor.Value, Plugin.InventorySlotNumColor.Value, Plugin.InventorySlotNumOccupiedColor.Value) = ("#10203040", "#405060", "#708090");
        Frames(2);

        InventorySpot spot = Find<InventorySpot>();
        Assert.Equal("#10203040", Hex(spot.GetComponent<RawImage>().color));
        Assert.Equal("#405060FF", Hex(Child<TextMeshProUGUI>(spot, "No Item").color));
        // "No Item" shows the number colour for an empty slot and "Numbers" the occupied colour.
        Assert.Equal("#708090FF", Hex(Child<TextMeshProUGUI>(spot, "Numbers").color));
    }

    [Fact]
    public void MiscUi_ColoursCurrencyMissionMuteUpgrades_AndOnlyWhiteBigMessages()
    {
        Start();
        (Plugin.CurrencyUIColor.Value, Plugin.MissionUIColor.Value, Plugin.ToggleMuteUIColor.Value) = ("#102030", "#203040", "#304050");
        (Plugin.BigMessageUIColor.Value, Plugin.UpgradeNameColor.Value, Plugin.UpgradeValueColor.Value) = ("#405060", "#506070", "#607080");
        Frames(2);

        Assert.Equal("#102030FF", Hex(Find<CurrencyUI>().Text.color));
        Assert.Equal("#203040FF", Hex(Find<MissionUI>().Text.color));
        Assert.Equal("#304050FF", Hex(Child<Image>(Find<ToggleMuteUI>(), "Icon").color));
        Assert.Equal("#506070FF", Hex(Find<StatsUI>().Text.color));
        Assert.Equal("#607080FF", Hex(Child<TextMeshProUGUI>(Find<StatsUI>(), "StatsNumbers").color));
        BigMessageUI message = Find<BigMessageUI>();
        message.BigMessage("EXTRACTION POINT COMPLETED", Color.white);
        // A white message is recoloured to the configured colour.
        Assert.Equal("#405060FF", Hex(message.Text.color));
        message.BigMessage("MOD MESSAGE", new Color(1f, 0f, 0f));
        // A message in any other colour keeps its own colour.
        Assert.Equal("#FF0000FF", Hex(message.Text.color));
    }

    [Fact]
    public void GoopUpgrades_ShieldUiTakesItsColours_FillsTheSignAsAShieldBar_AndAppendsTheLabel()
    {
        Start();
        (Plugin.GoopUpgrades_ShieldColor.Value, Plugin.GoopUpgrades_ShieldMaxColor.Value, Plugin.GoopUpgrades_ShieldSignColor.Value) = ("#102030", "#405060", "#708090");
        Plugin.GoopUpgrades_ShieldLabel.Value = "SH";
        Frames(3);

        GoopUpgrades.ShieldUI shield = Find<GoopUpgrades.ShieldUI>();
        Image sign = Child<Image>(shield, "ShieldIcon");
        // The shield max is 10 and gets the same bold slash and label treatment as health.
        Assert.Equal("<b><color=#405060>/</color></b>10SH", shield.textEnergyMax.text);
        Assert.Equal(("#102030FF", "#405060FF", "#708090FF"), (Hex(shield.Text.color), Hex(shield.textEnergyMax.color), Hex(sign.color)));
        // 0.015 + 0.965 × 0.5 = 0.4975.
        Assert.Equal(Mathf.Lerp(0.015f, 0.98f, 0.5f), sign.fillAmount, 4);
    }

    [Fact]
    public void WalkieTalkie_BatteryUiImagesAreHidden()
    {
        Start();
        Find<Omni.WalkieTalkie.WalkieTalkiePlugin.WalkieController>().TryCreateBatteryUi();

        Image[] images = Find<Omni.WalkieTalkie.WalkieTalkiePlugin.WalkieBatteryUI>().GetComponentsInChildren<Image>(true);
        // NotEmpty keeps the All check below from passing on an empty array.
        Assert.NotEmpty(images);
        Assert.All(images, image => Assert.False(image.enabled));
    }
}
