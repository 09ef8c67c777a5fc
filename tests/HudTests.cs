/*
 * Checks the recoloured HUD readouts (health, stamina, tumble border, tumble wings, haul, goal,
 * labels and flashes) and the Helpers.ToColor parser. Tests set Plugin config values after Start,
 * run a few Frames so the patched UI updates, and then find components and child images by path to
 * read their colours, text and fill amounts. Hex turns a Color into an RGBA string, so an unset
 * alpha reads back as FF.
 */
using RepoHUDTweaks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class HudTests
{
    [Fact]
    public void HealthUi_ColoursTheReadout_FillsThePlusSignFromHealth_AndAppendsTheLabelOnce()
    {
        Start();
        (Plugin.HealthColor.Value, Plugin.HealthMaxColor.Value, Plugin.HealthPlusSignColor.Value) = ("#102030", "#405060", "#708090");
        Plugin.HealthLabel.Value = "HP";
        Frames(3);

        HealthUI health = Find<HealthUI>();
        Image plus = Child<Image>(health, "Plus");
        Assert.Equal("#102030FF", Hex(health.Text.color));
        Assert.Equal("#405060FF", Hex(health.textMaxHealth.color));
        // The max readout carries the slash inline as bold rich text in the max colour and ends
        // with the label; running three frames and still finding "HP" once shows the label is not
        // appended again each frame.
        Assert.Equal("<b><color=#405060>/</color></b>100HP", health.textMaxHealth.text);
        Assert.Equal("#708090FF", Hex(plus.color));
        // The background keeps the sign's RGB but uses alpha 0x1A.
        Assert.Equal("#7080901A", Hex(Child<Image>(health, "Plus Sign Background").color));
        // Between the ends the fill is mapped into 0.03–0.98: Lerp(0.03, 0.98, 0.6) = 0.03 + 0.95
        // × 0.6 = 0.60.
        Assert.Equal(Mathf.Lerp(0.03f, 0.98f, 0.6f), plus.fillAmount, 4);
    }

    [Fact]
    public void SignFill_IsExactlyEmptyAtZeroAndFullAtMax_AndFullWhenTheBarIsOff()
    {
        Start();
        Image plus = Child<Image>(Find<HealthUI>(), "Plus");

        PlayerAvatar.instance.playerHealth.health = 0;
        Frames(2);
        // Zero health gives exactly 0 rather than the 0.03 floor of the mapped range, and full
        // health gives exactly 1 rather than 0.98.
        Assert.Equal(0f, plus.fillAmount);
        PlayerAvatar.instance.playerHealth.health = 100;
        Frames();
        Assert.Equal(1f, plus.fillAmount);
        PlayerAvatar.instance.playerHealth.health = 50;
        Plugin.HealthPlusSignAsHealthBar.Value = false;
        Frames();
        // With the health-bar option off the sign is drawn full whatever the health.
        Assert.Equal(1f, plus.fillAmount);
    }

    [Fact]
    public void StaminaUi_ColoursTheReadout_FillsTheZapSign_AndUpscalesEnergy()
    {
        Start();
        (Plugin.StaminaColor.Value, Plugin.StaminaMaxColor.Value, Plugin.StaminaZapSignColor.Value) = ("#102030", "#405060", "#708090");
        (Plugin.ScaleUpStamina.Value, Plugin.StaminaLabel.Value) = (true, "ST");
        Frames(3);

        EnergyUI energy = Find<EnergyUI>();
        // ScaleUpStamina shows energy out of 100: 13.1 of 40 is 32.75, shown as 33, and the max
        // reads 100 instead of 40.
        Assert.Equal("33", energy.Text.text);
        Assert.Equal("<b><color=#405060>/</color></b>100ST", energy.textEnergyMax.text);
        Assert.Equal("#102030FF", Hex(energy.Text.color));
        Assert.Equal("#405060FF", Hex(energy.textEnergyMax.color));
        Assert.Equal("#708090FF", Hex(Child<Image>(energy, "Zap").color));
        // 0.04 + 0.93 × 13.1/40 = 0.04 + 0.93 × 0.3275 ≈ 0.3446.
        Assert.Equal(Mathf.Lerp(0.04f, 0.97f, 13.1f / 40f), Child<Image>(energy, "Zap").fillAmount, 4);

        energy.flashColorTime = 1f;
        Frames();
        // While a flash is running the readout still ends up in the configured colour.
        Assert.Equal("#102030FF", Hex(energy.Text.color));
    }

    [Fact]
    public void TumbleUi_TakesEachBorderColourFrameRateAndSpeed_OnceTheLevelIsGenerated()
    {
        Start();
        LevelGenerator.Instance.Generated = false;
        (Plugin.TumbleUIColorExitLight.Value, Plugin.TumbleUIColorExitDark.Value) = ("#10203040", "#50607080");
        (Plugin.TumbleUIColorStunnedLight.Value, Plugin.TumbleUIColorStunnedDark.Value) = ("#90A0B0C0", "#D0E0F001");
        (Plugin.TumbleUIFrameRate.Value, Plugin.TumbleUIInSpeed.Value, Plugin.TumbleUIOutSpeed.Value) = (20, 7, 9);
        Frames(3);
        TumbleUI tumble = Find<TumbleUI>();
        // 0.08 is the frame time the game has before generation; nothing from the settings is
        // applied until LevelGenerator reports Generated.
        Assert.Equal(0.08f, tumble.updateTime);

        LevelGenerator.Instance.Generated = true;
        Frames(2);
        Assert.Equal("#10203040", Hex(tumble.canExitColor1));
        Assert.Equal("#50607080", Hex(tumble.canExitColor2));
        Assert.Equal("#90A0B0C0", Hex(tumble.canNotExitColor1));
        Assert.Equal("#D0E0F001", Hex(tumble.canNotExitColor2));
        // A frame rate of 20 becomes 1/20 = 0.05 seconds per border frame.
        Assert.Equal(0.05f, tumble.updateTime, 5);
        Assert.Equal((7f, 9f), (tumble.introSpeed, tumble.outroSpeed));
    }

    [Fact]
    public void TumbleWingsUi_BlendsTheBarByTheTimer_AndRecoloursHoldersAndWingsEveryFiveSeconds()
    {
        Start();
        (Plugin.TumbleWingUIBarColorStart.Value, Plugin.TumbleWingUIBarColorEnd.Value) = ("#0000FF", "#FF0000");
        (Plugin.TumbleWingUIHolderColor.Value, Plugin.TumbleWingUIWingColor.Value) = ("#102030", "#405060");
        TumbleWingsUI wings = Find<TumbleWingsUI>();
        Frames(290);

        // #800080 lies halfway between the blue start and the red end, the blend reached by frame
        // 290.
        Assert.Equal("#800080FF", Hex(Child<RawImage>(wings, "Bar/Tumble Wings Bar").color));
        // The holders stay white until the periodic recolour runs, which happens between frame 290
        // and frame 310.
        Assert.Equal("#FFFFFFFF", Hex(Child<TextMeshProUGUI>(wings, "Bar/Holder Left").color));
        Frames(20);
        Assert.Equal("#102030FF", Hex(Child<TextMeshProUGUI>(wings, "Bar/Holder Right").color));
        Assert.Equal("#405060FF", Hex(wings.transform.Find("Bar/Wing Right").gameObject.GetComponentInChildren<RawImage>(true).color));
    }

    [Fact]
    public void HaulAndGoalUi_ColourTheTextAndItsInlineDollarSignsAndSlashes()
    {
        Start();
        (Plugin.HaulUIColor.Value, Plugin.HaulUIDollarSignColor.Value, Plugin.HaulUISlashColor.Value) = ("#102030", "#405060", "#708090");
        (Plugin.GoalUIColor.Value, Plugin.GoalUISlashColor.Value) = ("#A0B0C0", "#D0E0F0");
        Frames();

        // Each "$" and "/" is wrapped in its own colour tag inside the text, while the rest of the
        // text takes the component colour asserted next.
        Assert.Equal("<color=#405060>$</color>12K<color=#708090>/</color><color=#405060>$</color>20K", Find<HaulUI>().Text.text);
        Assert.Equal("#102030FF", Hex(Find<HaulUI>().Text.color));
        Assert.Equal("1<color=#D0E0F0>/</color>3", Find<GoalUI>().Text.text);
        Assert.Equal("#A0B0C0FF", Hex(Find<GoalUI>().Text.color));
    }

    [Fact]
    public void DuringAFlash_TheConfiguredColourGoesToTheColourTheFlashEndsOn()
    {
        Start();
        Plugin.HealthColor.Value = Plugin.StaminaColor.Value = Plugin.GoalUIColor.Value = Plugin.HaulUIColor.Value = "#102030";
        Plugin.CurrencyUIColor.Value = Plugin.MissionUIColor.Value = Plugin.BigMessageUIColor.Value = Plugin.GoopUpgrades_ShieldColor.Value = "#102030";
        Frames(2);
        // Every readout that flashes is listed, and BigMessageUI is handled apart because
        // BigMessage starts its own flash.
        SemiUI[] texts = { Find<HealthUI>(), Find<EnergyUI>(), Find<GoalUI>(), Find<HaulUI>(), Find<CurrencyUI>(), Find<MissionUI>(), Find<GoopUpgrades.ShieldUI>() };
        foreach (SemiUI text in texts)
            text.flashColorTime = 1f;
        Frames();
        BigMessageUI message = Find<BigMessageUI>();
        message.flashColorTime = 1f;
        message.BigMessage("DONE", Color.white);

        foreach (SemiUI text in texts)
            Assert.Equal("#102030FF", Hex(text.originalTextColor));
        Assert.Equal("#102030FF", Hex(message.originalTextColor));
        // The visible colour during the flash stays the flash's white; only its end colour is
        // changed.
        Assert.Equal("#FFFFFFFF", Hex(Find<GoalUI>().Text.color));
    }

    [Fact]
    public void Labels_AreLeftOffWhileTheDisplayIsHidden()
    {
        Start();
        (Plugin.HealthLabel.Value, Plugin.StaminaLabel.Value, Plugin.OverchargeUILegacyLabel.Value) = ("HP", "ST", "OC");
        (Plugin.GoopUpgrades_ShieldLabel.Value, Plugin.OverchargeUIShowLegacy.Value) = ("SH", true);
        SemiUI[] displays = { Find<HealthUI>(), Find<EnergyUI>(), Find<OverchargeUI>(), Find<GoopUpgrades.ShieldUI>() };
        foreach (SemiUI display in displays)
            display.isHidden = true;
        Frames(3);
        // The hidden displays keep the plain max text with the default slash colours and no label.
        Assert.Equal("<b><color=#008b20>/</color></b>100", Find<HealthUI>().textMaxHealth.text);
        Assert.Equal("<b><color=#ffa500>/</color></b>40", Find<EnergyUI>().textEnergyMax.text);
        Assert.Equal("<b><color=#fc0000>/</color></b>100", Find<OverchargeUI>().textOverchargeMax.text);
        Assert.Equal("<b><color=#0000ff>/</color></b>10", Find<GoopUpgrades.ShieldUI>().textEnergyMax.text);
    }

    [Fact]
    public void ToColor_FallsBackOnABadColour_AndToWhiteOnABadFallback()
    {
        Assert.Equal("#102030FF", Hex(Helpers.ToColor("#102030", "#405060")));
        // Without a leading '#' the string is rejected and the fallback is parsed instead; null
        // falls back the same way.
        Assert.Equal("#405060FF", Hex(Helpers.ToColor("102030", "#405060")));
        Assert.Equal("#405060FF", Hex(Helpers.ToColor(null, "#405060")));
        // When the fallback string also fails to parse, the result is opaque white.
        Assert.Equal("#FFFFFFFF", Hex(Helpers.ToColor("#12345", "bad")));
        // The overload that takes a Color fallback returns it unchanged, here fully clear.
        Assert.Equal("#00000000", Hex(Helpers.ToColor("bad", Color.clear)));
    }
}
