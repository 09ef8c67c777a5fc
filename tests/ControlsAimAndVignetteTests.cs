/*
 * Drives the test game through whole frames to check the control tweaks (tumble cancelling,
 * leaving toggled crouch), the crosshair's state colours and the hurt vignette. Each test calls
 * Start first for a fresh game, then changes plugin settings or game fields and calls Frames so
 * the patched game code runs before the asserts read the resulting state.
 */
using RepoHUDTweaks;
using UnityEngine;
using Xunit;
using static TestGame;

public class ControlsAimAndVignetteTests
{
    [Fact]
    public void Controls_WasdEndsATumbleAtOnce_AndJumpingOrSprintingLeavesToggledCrouch()
    {
        Start();
        Plugin.WASDCancelsTumbleImmediately.Value = true;
        Frames();
        // With no forced tumble and no input-disable timers running, one frame is enough for the
        // cancel to end the tumble.
        Assert.False(PlayerAvatar.instance.isTumbling);

        (Plugin.SpaceToExitCrouch.Value, Plugin.SprintToExitCrouch.Value) = (true, true);
        PlayerController.instance.JumpImpulse = false;
        Frames();
        // Without a jump impulse the toggled crouch stays on, so the next step proves the impulse
        // alone ends it.
        Assert.True(PlayerController.instance.toggleCrouch);
        PlayerController.instance.JumpImpulse = true;
        Frames();
        Assert.False(PlayerController.instance.toggleCrouch);

        (PlayerController.instance.toggleCrouch, PlayerController.instance.JumpImpulse) = (true, false);
        // Sprint is fed as a pressed key through SemiFunc.inputsDown, with the jump impulse
        // cleared so only the sprint can end the crouch.
        SemiFunc.inputsDown.Add(InputKey.Sprint);
        Frames();
        Assert.False(PlayerController.instance.toggleCrouch);
    }

    [Fact]
    public void Controls_WaitWhileTheTumbleIsForcedOrInputDisabled_AndLeaveCrouchAloneWhileTumbling()
    {
        Start();
        (Plugin.WASDCancelsTumbleImmediately.Value, Plugin.SpaceToExitCrouch.Value) = (true, true);
        PlayerAvatar.instance.tumble.tumbleOverride = true;
        Frames();
        Assert.True(PlayerAvatar.instance.isTumbling);
        // SpaceToExitCrouch is on, yet the toggled crouch survives because the tumble is still
        // going.
        Assert.True(PlayerController.instance.toggleCrouch);

        PlayerAvatar.instance.tumble.tumbleOverride = false;
        PlayerController.instance.tumbleInputDisableTimer = 1f;
        Frames();
        // With the override off, a running tumbleInputDisableTimer alone still blocks the cancel.
        Assert.True(PlayerAvatar.instance.isTumbling);

        (PlayerController.instance.tumbleInputDisableTimer, PlayerController.instance.InputDisableTimer) = (0f, 1f);
        Frames();
        // InputDisableTimer blocks the cancel on its own as well, with the tumble timer back at
        // zero.
        Assert.True(PlayerAvatar.instance.isTumbling);
    }

    [Fact]
    public void Crosshair_TakesEachStatesColourOnAwake_AndAgainWhenASettingChanges()
    {
        Start();
        Aim aim = Aim.instance;
        Assert.Equal(new[] { "#FFFFFF32", "#FFF700FF", "#FFFFFF1E", "#FFFFFF1E", "#005FFFFF", "#005FFF49", "#FF000057" },
            aim.aimStates.ConvertAll(state => Hex(state.Color)));
        // The image starts in the colour of state 0, the first entry of the list above.
        Assert.Equal("#FFFFFF32", Hex(aim.image.color));

        aim.currentState = Aim.State.Climb;
        Plugin.AimColorClimb.Value = "#10203040";
        // No Frames call comes before these asserts, so the setting change recolours the state
        // entry, the image and currentColor at once when the current state is the one that
        // changed.
        Assert.Equal("#10203040", Hex(aim.aimStates[(int)Aim.State.Climb].Color));
        Assert.Equal("#10203040", Hex(aim.image.color));
        Assert.Equal("#10203040", Hex(aim.currentColor));
    }

    [Fact]
    public void HurtVignette_ShowsANewColourAtOnce_AndScalesWithHealthWhenHealthBased()
    {
        Start();
        HurtVignette vignette = HurtVignette.instance;
        Frames();
        Plugin.HurtVignetteColor.Value = "#10203040";
        Frames();
        Assert.Equal("#10203040", Hex(vignette.activeColor));
        // A non-zero alpha shows the vignette is drawn, not only holding the new colour.
        Assert.NotEqual(0f, vignette.image.color.a);

        Plugin.HurtVignetteHealthBased.Value = true;
        PlayerAvatar.instance.playerHealth.health = 25;
        Frames();
        // In health-based mode the image takes the configured colour exactly, alpha byte 0x40
        // included.
        Assert.Equal("#10203040", Hex(vignette.image.color));
        Assert.Equal(1.25f, vignette.rectTransform.localScale.x, 4);
    }

    [Fact]
    public void HurtVignette_HealthBased_HidesAtMaxHealthAndWhileDeadUnlessAsked_AndSortsSwappedScales()
    {
        Start();
        HurtVignette vignette = HurtVignette.instance;
        Plugin.HurtVignetteHealthBased.Value = true;
        PlayerAvatar.instance.playerHealth.health = 100;
        Frames();
        Assert.Equal(0f, vignette.image.color.a);
        Plugin.HurtVignetteAtMaxHealth.Value = true;
        Frames();
        Assert.NotEqual(0f, vignette.image.color.a);

        (PlayerAvatar.instance.playerHealth.health, PlayerAvatar.instance.isDisabled) = (25, true);
        Frames();
        // At health 25 a disabled (dead) player still hides the vignette until
        // HurtVignetteWhileDead is set.
        Assert.Equal(0f, vignette.image.color.a);
        Plugin.HurtVignetteWhileDead.Value = true;
        Frames();
        Assert.NotEqual(0f, vignette.image.color.a);

        (Plugin.HurtVignetteHealthBasedScaleMax.Value, Plugin.HurtVignetteHealthBasedScaleMin.Value) = (1f, 2f);
        Frames();
        // Max is set to 1 and min to 2, the wrong way round, yet health 25 still gives the 1.25
        // scale the previous test gets, so the two bounds are put in order before they are used.
        Assert.Equal(1.25f, vignette.rectTransform.localScale.x, 4);
    }
}
