/*
 * xUnit tests that drive a simulated game through the static TestGame helpers: each test calls
 * Start, sets Plugin config entries, advances the game with Frames, then checks the text, colour,
 * scale or timer that the patched value, value-lost and item-info UIs produce. Hold, LoseValue and
 * Destroy put the game into a state that triggers each UI: a held valuable, a fresh value-lost
 * popup, or a valuable destroyed over the network. Config is set before the frames that read it,
 * so the order within each test matters.
 */
using System.Linq;
using Photon.Pun;
using RepoHUDTweaks;
using UnityEngine;
using Xunit;
using static TestGame;

public class ValueTests
{
    /// <summary>
    /// Spawns a valuable through Host and makes the local grabber hold it, which is what the value
    /// and item-info UIs read from. Returns its ValuableObject so a test can change its value
    /// later.
    /// </summary>
    private static ValuableObject Hold(float dollarValueOriginal, float dollarValueCurrent, string name = "Valuable Vase(Clone)")
    {
        PhysGrabObject held = Host.Valuable(name, dollarValueOriginal, dollarValueCurrent);
        PhysGrabber.instance.grabbedPhysGrabObject = held;
        return held.GetComponent<ValuableObject>();
    }

    private static WorldSpaceUIValueLost LoseValue(int value)
    {
        // Creates a popup at the default position. One frame then runs so the popup can apply its
        // tiered look before it is read.
        WorldSpaceUIParent.instance.ValueLostCreate(default, value);
        Frames();
        Transform parent = WorldSpaceUIParent.instance.transform;
        // Takes the parent's last child as the newest popup, since each call appends one.
        return parent.GetChild(parent.childCount - 1).GetComponent<WorldSpaceUIValueLost>();
    }

    /// <summary>
    /// Runs the destroy RPC as if the message came from the master client or from another sender,
    /// which the always-display rule checks.
    /// </summary>
    private static void Destroy(float dollarValueOriginal, float dollarValueCurrent, bool byMasterClient)
        => Host.Valuable("Valuable Clock", dollarValueOriginal, dollarValueCurrent).GetComponent<PhysGrabObjectImpactDetector>()
            .DestroyObjectRPC(new PhotonMessageInfo { SenderIsMasterClient = byMasterClient });

    [Fact]
    public void ValueUi_CountsToTheHeldValuablesValueInItsColour_AndColoursShopCosts()
    {
        Start();
        (Plugin.WorldSpaceValueUIColorMax.Value, Plugin.WorldSpaceValueUIColorCost.Value) = ("#102030", "#405060");
        ValuableObject valuable = Hold(1000f, 1000f);
        WorldSpaceUIValue value = WorldSpaceUIValue.instance;
        Frames();
        // After one frame the counter has only reached $250 of $1,000. By 60 frames it has
        // finished counting up.
        Assert.Equal("$250", value.text.text);
        Assert.Equal("#102030FF", Hex(value.text.color));
        Frames(60);
        Assert.Equal("$1,000", value.text.text);
        // With a count-down time of zero, the drop to $400 shows on the next frame instead of
        // being animated.
        Plugin.WorldSpaceValueUICountDownTime.Value = 0f;
        valuable.dollarValueCurrent = 400f;
        Frames();
        Assert.Equal("$400", value.text.text);

        // Passing true for the third argument switches the text to the cost colour instead of the
        // value gradient.
        value.Show(null, 500, true, default);
        Assert.Equal("#405060FF", Hex(value.text.color));
    }

    [Fact]
    public void ValueUi_ColourGoesFromMinAtOneFifthThroughMedToMaxAtFullValue()
    {
        Start();
        (Plugin.WorldSpaceValueUIColorMin.Value, Plugin.WorldSpaceValueUIColorMed.Value, Plugin.WorldSpaceValueUIColorMax.Value) = ("#FF0000", "#00FF00", "#0000FF");
        // 200 of 1000 is exactly one fifth, so the text gets the pure min colour. At 670 the test
        // expects the pure med colour, and at full value the max colour.
        ValuableObject valuable = Hold(1000f, 200f);
        Frames();
        Assert.Equal("#FF0000FF", Hex(WorldSpaceUIValue.instance.text.color));
        valuable.dollarValueCurrent = 670f;
        Frames();
        Assert.Equal("#00FF00FF", Hex(WorldSpaceUIValue.instance.text.color));
        valuable.dollarValueCurrent = 1000f;
        Frames();
        Assert.Equal("#0000FFFF", Hex(WorldSpaceUIValue.instance.text.color));
    }

    [Fact]
    public void ValueUi_WithThePatchOff_ShowsTheGamesOwnOutput()
    {
        Start();
        Plugin.WorldSpaceValueUIEnablePatch.Value = false;
        Frames();

        // These are what the unpatched game shows for the state Start sets up.
        Assert.Equal("$600", WorldSpaceUIValue.instance.text.text);
        Assert.Equal("#33FF33FF", Hex(WorldSpaceUIValue.instance.text.color));
    }

    [Fact]
    public void ValueLostUi_TakesItsBreakPointsLook_AndShowsWhenTheMasterClientDestroysAValuable()
    {
        Start();
        (Plugin.WSUIVL_Color1000.Value, Plugin.WSUIVL_Scale1000.Value, Plugin.WSUIVL_Timer1000.Value) = ("#102030", 1.5f, 5f);
        WorldSpaceUIValueLost lost = LoseValue(2000);
        Assert.Equal("#102030FF", Hex(lost.textColor));
        Assert.Equal(1.5f, lost.transform.localScale.x);
        // LoseValue advanced one frame, so the timer has already counted down one Frame from 5.
        Assert.Equal(5f - Frame, lost.timer, 4);

        Plugin.WSUIVL_AlwaysDisplayWhenPossible.Value = true;
        Destroy(5000f, 4000f, byMasterClient: true);
        // A master-client destroy with always-display on creates a popup showing the current
        // value, 4000, not the original 5000.
        Assert.Contains(Object.FindObjectsOfType<WorldSpaceUIValueLost>(), shown => shown.value == 4000);
    }

    [Fact]
    public void ValueLostUi_BreakPoints_StepToTheTierReached_OrInterpolateTowardTheNext()
    {
        Start();
        (Plugin.WSUIVL_Scale0.Value, Plugin.WSUIVL_Scale1000.Value, Plugin.WSUIVL_Scale5000.Value) = (0.5f, 1f, 1.5f);
        (Plugin.WSUIVL_Scale10000.Value, Plugin.WSUIVL_Scale50000.Value) = (1.75f, 2f);
        (Plugin.WSUIVL_Color1000.Value, Plugin.WSUIVL_Color5000.Value) = ("#000000", "#FFFFFF");
        (Plugin.WSUIVL_Timer1000.Value, Plugin.WSUIVL_Timer5000.Value) = (2f, 4f);
        Assert.Equal(0.5f, LoseValue(0).scale.x);
        Assert.Equal(1f, LoseValue(1000).scale.x);
        // Without interpolation, 3000 steps down to the 1000 tier's scale. 60000 is past the top
        // tier and gets the 50000 scale.
        Assert.Equal(1f, LoseValue(3000).scale.x);
        Assert.Equal(2f, LoseValue(60000).scale.x);

        (Plugin.WSUIVL_InterpolateScale.Value, Plugin.WSUIVL_InterpolateColor.Value, Plugin.WSUIVL_InterpolateTimer.Value) = (true, true, true);
        // 3000 is halfway from 1000 to 5000, so scale 1 to 1.5 gives 1.25, black to white gives
        // #808080, and timer 2 to 4 gives 3.
        WorldSpaceUIValueLost between = LoseValue(3000);
        Assert.Equal(1.25f, between.scale.x, 4);
        Assert.Equal("#808080FF", Hex(between.textColor));
        Assert.Equal(3f - Frame, between.timer, 4);
    }

    [Fact]
    public void ValueLostUi_AlwaysDisplay_SkipsValuablesBelowFifteenPercentAndNonMasterSenders()
    {
        Start();
        Plugin.WSUIVL_AlwaysDisplayWhenPossible.Value = true;
        // 149 of 1000 is just under 15%, and the non-master destroy is skipped regardless of its
        // 50% value. Neither one creates a popup.
        Destroy(1000f, 149f, byMasterClient: true);
        Destroy(1000f, 500f, byMasterClient: false);
        Assert.Empty(Object.FindObjectsOfType<WorldSpaceUIValueLost>());

        // 150 of 1000 is exactly 15%, the lowest value that still shows.
        Destroy(1000f, 150f, byMasterClient: true);
        Assert.Single(Object.FindObjectsOfType<WorldSpaceUIValueLost>());
    }

    [Fact]
    public void ItemInfoUi_NamesTheHeldValuableWithItsValue_ShowsItemBattery_AndColoursItemsAndEnemies()
    {
        Start();
        (Plugin.ItemInfoUIShowValuableNames.Value, Plugin.ItemInfoUIShowValuableValues.Value, Plugin.ItemInfoUIShowItemBattery.Value) = (true, true, true);
        (Plugin.ItemInfoUIGradStart.Value, Plugin.ItemInfoUIGradEnd.Value) = ("#102030", "#405060");
        (Plugin.ItemInfoUIGradEnemyStart.Value, Plugin.ItemInfoUIGradEnemyEnd.Value) = ("#708090", "#A0B0C0");
        ItemInfoUI info = ItemInfoUI.instance;
        Frames();
        Assert.Equal("Vase (<color=#00A825>$600</color>)", info.Text.text);

        PhysGrabObject flashlight = Host.Spawn<PhysGrabObject>("Flashlight");
        flashlight.gameObject.AddComponent<ItemBattery>().batteryLife = 42.3f;
        PhysGrabber.instance.grabbedPhysGrabObject = flashlight;
        Frames();
        // A battery life of 42.3 is displayed as 43%.
        Assert.Equal("Flashlight (<color=#00A825>43%</color>)", info.Text.text);
        Assert.Equal(("#102030FF", "#405060FF"), (Hex(info.Text.colorGradient.topLeft), Hex(info.Text.colorGradient.bottomRight)));

        // An enemy target uses the enemy gradient pair instead of the item pair.
        info.ItemInfoText(null, "Enemy", true);
        Assert.Equal(("#708090FF", "#A0B0C0FF"), (Hex(info.Text.colorGradient.topRight), Hex(info.Text.colorGradient.bottomLeft)));
    }

    [Fact]
    public void ItemInfoUi_StripsThemePrefixesAndCloneFromValuableNames()
    {
        Start();
        Plugin.ItemInfoUIShowValuableNames.Value = true;
        // "Valuable " comes last, after the themed prefixes. Every name, whatever its prefix, must
        // reduce to the bare item name with "(Clone)" removed.
        foreach (string prefix in new[] { "Valuable Wizard ", "Valuable Manor ", "Valuable Arctic ", "Valuable Museum ", "Valuable Desert ", "Valuable " })
        {
            Hold(100f, 100f, prefix + "Big Ice Saw(Clone)");
            Frames();
            Assert.Equal("Big Ice Saw", ItemInfoUI.instance.Text.text);
        }
    }
}
