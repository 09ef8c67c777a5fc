/*
 * Loads the plugin against real config files to check patching, value clamping and the
 * global-config handling. Start takes a beforeLoad callback that writes the main file, the Global
 * settings file or the shared global copy into a fresh folder before the plugin loads, and returns
 * that folder so the files can be read back afterwards.
 */
using System.IO;
using RepoHUDTweaks;
using Xunit;
using static TestGame;

public class LoadAndConfigTests
{
    [Fact]
    public void Load_AppliesEveryPatchWritesTheThreeFilesAndUsesValuesAlreadyInTheFileClamped()
    {
        string folder = Start(beforeLoad: f => Write(ConfigFile(f, "Welvevio.PlayerTweaks.cfg"),
            "[Health UI]\nHealth Label = HP\n\n[Tumble UI]\nBorder Animation Frame Rate = 500\n"));

        // The count of methods the plugin patches when the other plugins are present; without them
        // it drops to 34.
        Assert.Equal(37, PatchedMethods());
        Assert.Equal("HP", Plugin.HealthLabel.Value);
        // The 500 in the file is clamped to 120, and the clamped value is what gets written back
        // to the file.
        Assert.Equal(120, Plugin.TumbleUIFrameRate.Value);
        string config = File.ReadAllText(ConfigFile(folder, "Welvevio.PlayerTweaks.cfg"));
        Assert.Contains("Border Animation Frame Rate = 120", config);
        Assert.Contains("[Map Screen]", config);
        Assert.Contains("[Compatibility - Goop Upgrades]", config);
        Assert.Contains("Use Global Config = false", File.ReadAllText(ConfigFile(folder, "Welvevio.PlayerTweaks.Global.cfg")));
        // GlobalFile is the shared copy, separate from the Global settings .cfg, and it is created
        // on load as well.
        Assert.True(File.Exists(GlobalFile(folder)));
    }

    [Fact]
    public void SaveToGlobalConfig_CopiesThisSetupsFileAndTurnsItselfOffOnDisk()
    {
        string folder = Start(beforeLoad: f =>
        {
            Write(ConfigFile(f, "Welvevio.PlayerTweaks.Global.cfg"), "[Global Config]\nSave This Config to Global Config = true\n");
            Write(ConfigFile(f, "Welvevio.PlayerTweaks.cfg"), "[Health UI]\nHealth Color = #102030\n");
        });

        // The save switch is reset to false on disk, so the copy happens once rather than on every
        // start.
        Assert.Contains("Save This Config to Global Config = false", File.ReadAllText(ConfigFile(folder, "Welvevio.PlayerTweaks.Global.cfg")));
        Assert.Contains("Health Color = #102030", File.ReadAllText(GlobalFile(folder)));
    }

    [Fact]
    public void UseGlobalConfig_TakesEveryFeatureSettingFromTheSharedCopy()
    {
        Start(beforeLoad: f =>
        {
            Write(ConfigFile(f, "Welvevio.PlayerTweaks.Global.cfg"), "[Global Config]\nUse Global Config = true\n");
            Write(ConfigFile(f, "Welvevio.PlayerTweaks.cfg"), "[Health UI]\nHealth Color = #405060\n");
            Write(GlobalFile(f), "[Health UI]\nHealth Color = #102030\n");
        });
        Frames(3);

        // The global copy's #102030 wins over the local #405060.
        Assert.Equal("#102030FF", Hex(Find<HealthUI>().Text.color));
    }

    [Fact]
    public void SavingAndUsingTheGlobalConfigInOneStart_UsesAndKeepsTheFreshCopy()
    {
        string folder = Start(beforeLoad: f =>
        {
            Write(ConfigFile(f, "Welvevio.PlayerTweaks.Global.cfg"), "[Global Config]\nUse Global Config = true\nSave This Config to Global Config = true\n");
            Write(ConfigFile(f, "Welvevio.PlayerTweaks.cfg"), "[Health UI]\nHealth Color = #102030\n");
            Write(GlobalFile(f), "[Health UI]\nHealth Color = #405060\n");
        });
        Frames(3);

        // The save happens before the global copy is read, so the local #102030 replaces the stale
        // #405060 and is then used.
        Assert.Equal("#102030FF", Hex(Find<HealthUI>().Text.color));
        Assert.Contains("Health Color = #102030", File.ReadAllText(GlobalFile(folder)));
    }

    [Fact]
    public void WithoutTheOtherPlugins_TheirSettingsAndPatchesAreAbsent()
    {
        string folder = Start(otherPlugins: false);

        Assert.Equal(34, PatchedMethods());
        // No Goop Upgrades section or key is written when that plugin is absent.
        Assert.DoesNotContain("Goop", File.ReadAllText(ConfigFile(folder, "Welvevio.PlayerTweaks.cfg")));
    }
}
