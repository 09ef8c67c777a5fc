/*
 * Sets up a BepInEx plugin that applies a set of Harmony patch classes and declares every setting
 * they read as a public static ConfigEntry. By their descriptions, the settings cover HUD, map,
 * crosshair and control tweaks. Awake applies the patch classes first, adding compatibility
 * patches only when another plugin's GUID is loaded, and then binds the settings group by group.
 * SetupConfig chooses between the plugin's own config file and a per-user file under
 * Application.persistentDataPath, based on two switches kept in a separate file, and can first
 * copy the own file over the per-user one. The chosen file is stored in configToUse, which every
 * Config method binds through except the map screen and inventory ones, so SetupConfig must run
 * before them. Some entries attach SettingChanged handlers that call into the patch classes when a
 * value changes.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;
using HarmonyLib;
using RepoHUDTweaks.patches;
using RepoHUDTweaks.compatibilityPatches;
using System.IO;
using System.Linq;

namespace RepoHUDTweaks {
    /// <summary>
    /// BepInEx finds the plugin through this attribute and calls Awake once when it loads. _guid
    /// serves as the plugin GUID, the Harmony id and the base of both extra config file names, so
    /// changing it makes every saved setting start again from its default in new files.
    /// </summary>
    [BepInPlugin(_guid, _name, _ver)]
    public class Plugin : BaseUnityPlugin {
        /// <summary>
        /// File holding only the two switch entries, Use Global Config and Save This Config to
        /// Global Config. It lives in the BepInEx config folder beside the file that Config uses.
        /// The path is rebuilt from Paths.ConfigPath on every read.
        /// </summary>
        private string GlobalConfigFile {
            get { 
                return Paths.ConfigPath + "/" + _guid + ".Global.cfg";
            }
        }
        /// <summary>
        /// Per-user settings file under Unity's Application.persistentDataPath, outside the BepInEx
        /// folder. SetupConfig opens it as the alternative to Config, and OverwriteGlobalSave
        /// copies the plugin's own file over it. Its name differs from GlobalConfigFile only in the
        /// suffix: this one holds feature settings, the other only the two switches.
        /// </summary>
        private string GlobalLocalConfigFile {
            get { 
                return Application.persistentDataPath + "/" + _guid + ".GlobalFile.cfg";
            }
        }
        
        /// <summary>
        /// Created when the plugin object is constructed, before Awake runs. Its id is the plugin
        /// GUID, so every patch applied in Awake is registered under that one owner id.
        /// </summary>
        private readonly Harmony harmony = new Harmony(_guid);
        private const string _guid = "Welvevio.PlayerTweaks";
        private const string _name = "PlayerTweaks";
        /// <summary>
        /// Public so other classes can read it; it is also used in the BepInPlugin attribute and in
        /// the start-up log line.
        /// </summary>
        public const string _ver = "0.5.1";

        // loggy
        public static ManualLogSource loggy;

        // configs - global shared still
        public static ConfigFile globalConfig;
        /// <summary>
        /// Holds the ConfigFile that SetupConfig selected: the per-user file when Use Global Config
        /// is on, otherwise Config. It is null until SetupConfig runs, so every method that binds
        /// through it must come after SetupConfig in Awake.
        /// </summary>
        public static ConfigFile configToUse;

        /// <summary>
        /// Read once, in SetupConfig, to choose configToUse. No SettingChanged handler is attached
        /// to it, so the choice of file is made only during Awake.
        /// </summary>
        public static ConfigEntry<bool> UseGlobalConfig;
        /// <summary>
        /// One-shot switch. When SetupConfig finds it set, it clears it, saves the switches, copies
        /// the plugin's config file over the per-user file, and then reads that file again.
        /// </summary>
        public static ConfigEntry<bool> SaveToGlobalConfig;

        // configs for Health UI
        public static ConfigEntry<string> HealthPlusSignColor;
        /// <summary>
        /// Health entries hold hex color strings such as #56ff6d, booleans for the bar and
        /// shared-color options, and a label string. They stay null until ConfigHealth binds them.
        /// </summary>
        public static ConfigEntry<string> HealthColor;
        public static ConfigEntry<string> HealthMaxColor;
        public static ConfigEntry<bool> HealthMaxMatchSlash;
        public static ConfigEntry<bool> HealthPlusSignAsHealthBar;
        public static ConfigEntry<string> HealthLabel;

        // configs for Stamina UI
        public static ConfigEntry<string> StaminaZapSignColor;
        public static ConfigEntry<string> StaminaColor;
        public static ConfigEntry<string> StaminaMaxColor;
        public static ConfigEntry<bool> StaminaMaxMatchSlash;
        public static ConfigEntry<bool> StaminaZapSignAsStaminaBar;
        public static ConfigEntry<bool> ScaleUpStamina;
        public static ConfigEntry<string> StaminaLabel;

        /// <summary>
        /// Tumble frame rate and speeds are ints clamped by the AcceptableValueRange given at bind
        /// time: 10 to 120 for the frame rate and 5 to 100 for each speed.
        /// </summary>
        public static ConfigEntry<int> TumbleUIFrameRate;
        public static ConfigEntry<int> TumbleUIInSpeed;
        public static ConfigEntry<int> TumbleUIOutSpeed;
        /// <summary>
        /// These defaults carry a fourth hex pair (#RRGGBBAA), as do several crosshair, vignette
        /// and vehicle defaults; most other colors use #RRGGBB.
        /// </summary>
        public static ConfigEntry<string> TumbleUIColorExitLight;
        public static ConfigEntry<string> TumbleUIColorExitDark;
        public static ConfigEntry<string> TumbleUIColorStunnedLight;
        public static ConfigEntry<string> TumbleUIColorStunnedDark;

        public static ConfigEntry<string> TumbleWingUIWingColor;
        public static ConfigEntry<string> TumbleWingUIHolderColor;
        public static ConfigEntry<string> TumbleWingUIBarColorStart;
        public static ConfigEntry<string> TumbleWingUIBarColorEnd;

        /// <summary>
        /// Haul and goal colors are plain strings with no change handler, unlike the crosshair and
        /// map object colors.
        /// </summary>
        public static ConfigEntry<string> HaulUIColor;
        public static ConfigEntry<string> HaulUIDollarSignColor;
        public static ConfigEntry<string> HaulUISlashColor;

        public static ConfigEntry<string> GoalUIColor;
        public static ConfigEntry<string> GoalUISlashColor;

        public static ConfigEntry<bool> WASDCancelsTumbleImmediately;
        public static ConfigEntry<bool> SpaceToExitCrouch;
        public static ConfigEntry<bool> SprintToExitCrouch;

        /// <summary>
        /// One crosshair color per aiming state; ConfigAim hooks each of the seven to
        /// AimPatch.Update.
        /// </summary>
        public static ConfigEntry<string> AimColorDefault;
        public static ConfigEntry<string> AimColorGrabbable;
        public static ConfigEntry<string> AimColorGrab;
        public static ConfigEntry<string> AimColorRotate;
        public static ConfigEntry<string> AimColorClimbable;
        public static ConfigEntry<string> AimColorClimb;
        public static ConfigEntry<string> AimColorDisabled;

        /// <summary>
        /// By their descriptions, the two scales and the two display switches only matter when
        /// HurtVignetteHealthBased is on. Each scale has its own clamp range.
        /// </summary>
        public static ConfigEntry<string> HurtVignetteColor;
        public static ConfigEntry<bool> HurtVignetteHealthBased;
        public static ConfigEntry<float> HurtVignetteHealthBasedScaleMax;
        public static ConfigEntry<float> HurtVignetteHealthBasedScaleMin;
        public static ConfigEntry<bool> HurtVignetteWhileDead;
        public static ConfigEntry<bool> HurtVignetteAtMaxHealth;

        /// <summary>
        /// By its description, the enable switch turns the whole group off. The two float speeds
        /// are clamped to 0 to 20, and 0 is described as an instant change instead of an animation.
        /// </summary>
        public static ConfigEntry<bool> WorldSpaceValueUIEnablePatch;
        public static ConfigEntry<string> WorldSpaceValueUIColorMax;
        public static ConfigEntry<string> WorldSpaceValueUIColorMed;
        public static ConfigEntry<string> WorldSpaceValueUIColorMin;
        public static ConfigEntry<string> WorldSpaceValueUIColorCost;
        public static ConfigEntry<float> WorldSpaceValueUICountUpTime;
        public static ConfigEntry<float> WorldSpaceValueUICountDownTime;

        /// <summary>
        /// Value Lost UI settings are grouped by dollar breakpoint. Each of five breakpoints ($0,
        /// 1,000, 5,000, 10,000 and 50,000) has a scale, a display time and a color. Three switches
        /// choose whether each kind of value blends between neighbouring breakpoints.
        /// </summary>
        public static ConfigEntry<bool> WSUIVL_EnablePatch;
        public static ConfigEntry<bool> WSUIVL_AlwaysDisplayWhenPossible;
        public static ConfigEntry<float> WSUIVL_Scale0;
        public static ConfigEntry<float> WSUIVL_Scale1000;
        public static ConfigEntry<float> WSUIVL_Scale5000;
        public static ConfigEntry<float> WSUIVL_Scale10000;
        public static ConfigEntry<float> WSUIVL_Scale50000;
        public static ConfigEntry<float> WSUIVL_Timer0;
        public static ConfigEntry<float> WSUIVL_Timer1000;
        public static ConfigEntry<float> WSUIVL_Timer5000;
        public static ConfigEntry<float> WSUIVL_Timer10000;
        public static ConfigEntry<float> WSUIVL_Timer50000;
        public static ConfigEntry<string> WSUIVL_Color0;
        public static ConfigEntry<string> WSUIVL_Color1000;
        public static ConfigEntry<string> WSUIVL_Color5000;
        public static ConfigEntry<string> WSUIVL_Color10000;
        public static ConfigEntry<string> WSUIVL_Color50000;
        public static ConfigEntry<bool> WSUIVL_InterpolateScale;
        public static ConfigEntry<bool> WSUIVL_InterpolateTimer;
        public static ConfigEntry<bool> WSUIVL_InterpolateColor;

        /// <summary>
        /// Three display switches, plus two top and bottom gradient pairs: one pair for ordinary
        /// objects and one that, by its description, applies when an enemy is grabbed.
        /// </summary>
        public static ConfigEntry<bool> ItemInfoUIShowValuableNames;
        public static ConfigEntry<bool> ItemInfoUIShowValuableValues;
        public static ConfigEntry<bool> ItemInfoUIShowItemBattery;
        public static ConfigEntry<string> ItemInfoUIGradStart;
        public static ConfigEntry<string> ItemInfoUIGradEnd;
        public static ConfigEntry<string> ItemInfoUIGradEnemyStart;
        public static ConfigEntry<string> ItemInfoUIGradEnemyEnd;

        /// <summary>
        /// The legacy entries mirror the health and stamina pattern (sign color, number colors,
        /// shared-color switch, sign as bar, label); the round bar color is the one entry for the
        /// ring display.
        /// </summary>
        public static ConfigEntry<bool> OverchargeUIShowLegacy;
        public static ConfigEntry<string> OverchargeUILegacySignColor;
        public static ConfigEntry<string> OverchargeUILegacyColor;
        public static ConfigEntry<string> OverchargeUILegacyMaxColor;
        public static ConfigEntry<bool> OverchargeUILegacyMatchSlash;
        public static ConfigEntry<bool> OverchargeUILegacySignAsBar;
        public static ConfigEntry<string> OverchargeUIRoundBarColor;
        public static ConfigEntry<string> OverchargeUILegacyLabel;


        /// <summary>
        /// Map entries fall into three sets. Object colors have change handlers, geometry colors
        /// are described as applying on level load, and the two screen colors are bound to Config
        /// rather than configToUse.
        /// </summary>
        public static ConfigEntry<string> MapObjectValuableColor;
        public static ConfigEntry<string> MapObjectItemColor;
        public static ConfigEntry<string> MapObjectDeathHeadColor;
        public static ConfigEntry<string> MapObjectDoorColor;
        public static ConfigEntry<string> MapObjectPlayerColor;
        public static ConfigEntry<string> MapObjectBacktrackColorStart;
        public static ConfigEntry<string> MapObjectBacktrackColorEnd;
        public static ConfigEntry<string> MapWallColor;
        public static ConfigEntry<string> MapFloorColor;
        public static ConfigEntry<string> MapStairsColor;
        public static ConfigEntry<string> MapInactiveWallColor;
        public static ConfigEntry<string> MapInactiveFloorColor;
        public static ConfigEntry<string> MapTruckWallColor;
        public static ConfigEntry<string> MapTruckFloorColor;
        public static ConfigEntry<string> MapUsedWallColor;
        public static ConfigEntry<string> MapUsedFloorColor;
        public static ConfigEntry<string> MapUnexploredOutlineColor;
        public static ConfigEntry<string> MapUnexploredColor;
        public static ConfigEntry<string> MapUnexploredGraphicColor;
        public static ConfigEntry<string> MapBackgroundColor;
        public static ConfigEntry<string> MapAmbientColor;

        public static ConfigEntry<string> VehicleSpeedColor;
        public static ConfigEntry<string> VehicleSpeedLeadingZeroColor;
        public static ConfigEntry<string> VehicleSpeedLabelColor;
        public static ConfigEntry<string> VehicleDollarSignColor;
        public static ConfigEntry<string> VehicleDollarValueColor;
        public static ConfigEntry<string> VehicleDollarValueLeadingZeroColor;

        /// <summary>
        /// Inventory slot colors are bound to Config directly, so they are always read from the
        /// plugin's own file, even when Use Global Config is on.
        /// </summary>
        public static ConfigEntry<string> InventorySlotBgColor;
        public static ConfigEntry<string> InventorySlotNumColor;
        public static ConfigEntry<string> InventorySlotNumOccupiedColor;

        public static ConfigEntry<string> CurrencyUIColor;
        public static ConfigEntry<string> MissionUIColor;
        public static ConfigEntry<string> ToggleMuteUIColor;
        public static ConfigEntry<string> BigMessageUIColor;
        public static ConfigEntry<string> UpgradeNameColor;
        public static ConfigEntry<string> UpgradeValueColor;

        /// <summary>
        /// Assigned only when the Goop Upgrades plugin is loaded; without it these six fields
        /// remain null.
        /// </summary>
        public static ConfigEntry<string> GoopUpgrades_ShieldSignColor;
        public static ConfigEntry<string> GoopUpgrades_ShieldColor;
        public static ConfigEntry<string> GoopUpgrades_ShieldMaxColor;
        public static ConfigEntry<bool> GoopUpgrades_ShieldMaxMatchSlash;
        public static ConfigEntry<bool> GoopUpgrades_ShieldPlusSignAsShieldBar;
        public static ConfigEntry<string> GoopUpgrades_ShieldLabel;

        

        /// <summary>
        /// Runs once when BepInEx loads the plugin. The logger is created first so that later steps
        /// can log. Every patch class is then applied through the same Harmony instance, and only
        /// after that are the config files opened and bound. The patch classes are applied before
        /// any ConfigEntry field is assigned; the fields get their values later in this same call.
        /// </summary>
        private void Awake() {
            loggy = BepInEx.Logging.Logger.CreateLogSource(_guid);
            loggy.LogMessage(_name + "'s up and runnin' (" + _ver + ")");
            // PatchAll with a type applies only the patches declared on that type. A new patch
            // class has no effect until a line naming it is added to this list.
            harmony.PatchAll(typeof(AimPatch));
            harmony.PatchAll(typeof(EnergyUIPatch));
            harmony.PatchAll(typeof(GoalUIPatch));
            harmony.PatchAll(typeof(HaulUIPatch));
            harmony.PatchAll(typeof(HealthUIPatch));
            harmony.PatchAll(typeof(HurtVignettePatch));
            harmony.PatchAll(typeof(PlayerControllerPatch));
            harmony.PatchAll(typeof(TumbleUIPatch));
            harmony.PatchAll(typeof(WorldSpaceUIValuePatch));
            harmony.PatchAll(typeof(WorldSpaceUIValueLostPatch));
            harmony.PatchAll(typeof(PhysGrabObjectImpactDetectorPatch));
            harmony.PatchAll(typeof(TumbleWingsUIPatch));
            harmony.PatchAll(typeof(PhysGrabberPatch));
            harmony.PatchAll(typeof(OverchargeRoundBarUIPatch));
            harmony.PatchAll(typeof(OverchargeUIPatch));
            harmony.PatchAll(typeof(ItemInfoUIPatch));
            harmony.PatchAll(typeof(MapPatch));
            harmony.PatchAll(typeof(DirtFinderPatches));
            harmony.PatchAll(typeof(VehicleUIPatch));
            harmony.PatchAll(typeof(CurrencyUIPatch));
            harmony.PatchAll(typeof(InventorySpotPatch));
            harmony.PatchAll(typeof(DirtFinderCounterPatch));
            harmony.PatchAll(typeof(MissionUIPatch));
            harmony.PatchAll(typeof(ToggleMuteUIPatch));
            harmony.PatchAll(typeof(BigMessageUIPatch));
            harmony.PatchAll(typeof(StatsUIPatch));
            // The walkie-talkie compatibility patches are applied only when a plugin with exactly
            // this GUID is a key in the Chainloader's PluginInfos; nothing is bound for it.
            if (BepInEx.Bootstrap.Chainloader.PluginInfos.Keys.Contains("omni.repo.walkietalkie")) {
                harmony.PatchAll(typeof(WalkieTalkieCompatibilityPatch));
            }

            // SetupConfig must come first because it assigns configToUse, which the following
            // methods bind through. Calling any of them earlier would dereference null.
            SetupConfig();
            // Each of these methods binds only its own section's entries, and none reads another's
            // results, so their order among themselves does not matter.
            ConfigHealth();
            ConfigStamina();
            ConfigTumble();
            ConfigTumbleWings();
            ConfigHaul();
            ConfigGoal();
            ConfigControls();
            ConfigAim();
            ConfigHurtVignette();
            ConfigWorldSpaceUIValue();
            ConfigWorldSpaceUIValueLost();
            ConfigItemInfoUI();
            ConfigOverchargeUI();
            ConfigMap();
            ConfigVehicleUI();
            ConfigInventoryUI();
            ConfigMiscUI();

            // Goop Upgrades support both patches and binds settings, and only when that plugin's
            // GUID is loaded. The binding happens after SetupConfig, so its entries go into
            // whichever file configToUse points at.
            if (BepInEx.Bootstrap.Chainloader.PluginInfos.Keys.Contains("GoopSwagger.GoopUpgrades")) {
                harmony.PatchAll(typeof(GoopUpgradesCompatibilityPatch));
                ConfigGoopUpgrades();
            }
        }
        /// <summary>
        /// Decides where feature settings live. Both files are opened, the switch file and the
        /// per-user file, even when the per-user file will not be used. Because both are opened
        /// with saveOnInit true, each is created on disk if it is missing.
        /// </summary>
        private void SetupConfig() {
            // Opened with saveOnInit true, so the file and its two switch entries are written to
            // disk the first time, even if nothing is changed.
            // Only the switch entries are bound to globalConfig. All feature settings go through
            // configToUse, and a few go straight to Config.
            globalConfig = new ConfigFile(GlobalConfigFile, true);
            // Opened before the switches are read, so it exists and is loaded whether or not it
            // ends up chosen.
            var localConfig = new ConfigFile(GlobalLocalConfigFile, true);

            // Bind returns the stored value when the key already exists in the file, and otherwise
            // writes the default false. Both switches therefore start off on a new install.
            UseGlobalConfig = globalConfig.Bind("Global Config", "Use Global Config", false, "Whether to use your global configuration file (if it exists). When checked, will ignore the config file in this specific modpack, and instead uses your own.");
            SaveToGlobalConfig = globalConfig.Bind("Global Config", "Save This Config to Global Config", false, "Whether to copy this config to your global config. This will overwrite it, be careful! Will automatically uncheck after saving.");
            // Clearing the switch before saving keeps the copy from repeating at every launch: the
            // next start reads false and skips this branch.
            if (SaveToGlobalConfig.Value) {
                SaveToGlobalConfig.BoxedValue = false;
                // Writes the cleared switch to the switch file right away, before the copy runs.
                globalConfig.Save();
                // The copy takes the plugin's own config file as it stands on disk now. No feature
                // entry has been bound yet in this launch, so the copy carries the values saved in
                // an earlier session.
                OverwriteGlobalSave();
                // localConfig was read before the copy, so it is read again; otherwise its binds
                // would take the old values and write them back over the fresh copy.
                localConfig.Reload();
            }
            // Example: with Use Global Config on and Save off, every later configToUse.Bind reads
            // and writes the per-user file. Only the map screen and inventory entries are then
            // bound to the plugin's own file.
            if (UseGlobalConfig.Value) {
                configToUse = localConfig;
            }
            else {
                // Config is BepInEx's per-plugin file in the config folder, named after the plugin
                // GUID.
                configToUse = Config;
            }
        }
        /// <summary>
        /// Replaces the whole per-user file with the plugin's own config file. If the plugin's file
        /// does not exist, it logs a warning and leaves the per-user file untouched, and
        /// SetupConfig still goes on to reload it.
        /// </summary>
        private void OverwriteGlobalSave() {
            if (!File.Exists(Config.ConfigFilePath)) {
                loggy.LogWarning("Could not overwrite global config as main config doesn't exist.");
                return;
            }

            // File.Create returns an open stream. Dispose closes it at once so the file is not
            // held open when File.Copy writes to it.
            if (!File.Exists(GlobalLocalConfigFile)) {
                loggy.LogMessage("Creating global config file at " + GlobalLocalConfigFile + ".");
                File.Create(GlobalLocalConfigFile).Dispose();
            }
            loggy.LogMessage("Copying config to global config.");
            // Overwrite is true, so an existing per-user file is replaced in full, and entries
            // found only there are lost.
            File.Copy(Config.ConfigFilePath, GlobalLocalConfigFile, true);
        }

        

        /// <summary>
        /// Binds the Health UI entries through configToUse. Each Bind returns the saved value when
        /// its section and key already exist, and otherwise the default given here. Renaming a
        /// section or key string therefore restarts that setting from its default and leaves the
        /// old value behind in the file.
        /// </summary>
        private void ConfigHealth() {
            HealthPlusSignColor = configToUse.Bind("Health UI", "Plus Sign Color", "#56ff6d", "The color of the plus sign");
            HealthColor = configToUse.Bind("Health UI", "Health Color", "#56ff6d", "The color of the current health number");
            HealthMaxColor = configToUse.Bind("Health UI", "Max Health Color", "#008b20", "The color of the max health number");
            HealthMaxMatchSlash = configToUse.Bind("Health UI", "Use Same Color for Max and Current HP", false, "If the max health number and current health number use the same color (true in vanilla)");
            HealthPlusSignAsHealthBar = configToUse.Bind("Health UI", "Use Plus Sign as Health Bar", true, "If the plus sign should be used as a health bar");
            HealthLabel = configToUse.Bind("Health UI", "Health Label", "", "A text label appended to the max health number. For example, using \"HP\" would make health show up as \"100 /100HP\" in-game.");
        }
        /// <summary>
        /// Same pattern as ConfigHealth, applied to the stamina entries.
        /// </summary>
        private void ConfigStamina() {
            StaminaZapSignColor = configToUse.Bind("Stamina UI", "Zap Sign Color", "#fcff00", "The color of the energy sign");
            StaminaColor = configToUse.Bind("Stamina UI", "Stamina Color", "#fcff00", "The color of the current stamina number");
            StaminaMaxColor = configToUse.Bind("Stamina UI", "Max Stamina Color", "#ffa500", "The color of the max stamina number");
            StaminaMaxMatchSlash = configToUse.Bind("Stamina UI", "Use Same Color for Max and Current Stam", false, "If the max stamina number and current stamina number use the same color (true in vanilla)");
            StaminaZapSignAsStaminaBar = configToUse.Bind("Stamina UI", "Use Zap Sign as Stamina Bar", true, "If the zap sign should be used as a stamina bar");
            // Display-only option; its description gives the factor 2.5. For example, a stamina of
            // 40 shows as 40 × 2.5 = 100.
            ScaleUpStamina = configToUse.Bind("Stamina UI", "Upscale Stamina", false, "Multiplies the stamina number by 2.5, making it start at 100 with each upgrade adding 25. Does NOT affect how much stamina you ACTUALLY have, this is only a visual change.");
            StaminaLabel = configToUse.Bind("Stamina UI", "Stamina Label", "", "A text label appended to the max stamina number. For example, using \"ST\" would make stamina show up as \"40 /40ST\" in-game.");
        }
        /// <summary>
        /// The int entries use a ConfigDescription with an AcceptableValueRange, so BepInEx clamps
        /// out-of-range values. For example, a frame rate of 200 written in the file is read as
        /// 120, and a fade-in speed of 2 as 5.
        /// </summary>
        private void ConfigTumble() {
            TumbleUIFrameRate = configToUse.Bind("Tumble UI", "Border Animation Frame Rate", 60, new ConfigDescription("The frame rate of the Tumble UI appearing and disappearing (vanilla default is 12.5)", new AcceptableValueRange<int>(10, 120)));
            TumbleUIInSpeed = configToUse.Bind("Tumble UI", "Border Fade-In Speed", 8, new ConfigDescription("How quickly the Tumble UI appears when beginning a tumble (affected by frame rate, vanilla default is 30)", new AcceptableValueRange<int>(5, 100)));
            TumbleUIOutSpeed = configToUse.Bind("Tumble UI", "Border Fade-Out Speed", 10, new ConfigDescription("How quickly the Tumble UI disappears when getting up from a tumble (affected by frame rate, vanilla default is 80)", new AcceptableValueRange<int>(5, 100)));
            TumbleUIColorExitLight = configToUse.Bind("Tumble UI", "Border Color Light", "#ffb20050", "The lighter color of the border when you're able to exit a tumble.");
            TumbleUIColorExitDark = configToUse.Bind("Tumble UI", "Border Color Dark", "#ffb20032", "The darker color of the border when you're able to exit a tumble.");
            TumbleUIColorStunnedLight = configToUse.Bind("Tumble UI", "Border Color Light (Stunned)", "#ff000050", "The lighter color of the border when you're stunned.");
            TumbleUIColorStunnedDark = configToUse.Bind("Tumble UI", "Border Color Dark (Stunned)", "#ff000032", "The darker color of the border when you're stunned.");
        }
        /// <summary>
        /// Binds four color strings. None has a range check or change handler, so any string is
        /// accepted at bind time.
        /// </summary>
        private void ConfigTumbleWings() {
            TumbleWingUIWingColor = configToUse.Bind("Tumble Wings UI", "Wing Color", "#0065ff", "Color of the wings in the UI (does not affect in-world wings)");
            TumbleWingUIHolderColor = configToUse.Bind("Tumble Wings UI", "Bar Holder Color", "#00beff", "Color of the bar holder (edges)");
            TumbleWingUIBarColorStart = configToUse.Bind("Tumble Wings UI", "Bar Color (full)", "#00bbff", "Color of the bar when full");
            TumbleWingUIBarColorEnd = configToUse.Bind("Tumble Wings UI", "Bar Color (empty)", "#00bbff", "Color of the bar when empty");
        }
        /// <summary>
        /// The main text, the dollar sign and the slash each get their own entry; the goal UI that
        /// follows has only the main and slash colors.
        /// </summary>
        private void ConfigHaul() {
            HaulUIColor = configToUse.Bind("Haul UI", "Color", "#c9e9e6", "Color for haul UI");
            HaulUIDollarSignColor = configToUse.Bind("Haul UI", "Dollar Sign Color", "#558b2f", "Color of the dollar sign in the haul UI");
            HaulUISlashColor = configToUse.Bind("Haul UI", "Slash Color", "#616161", "Color for the slash in the haul UI");
        }
        private void ConfigGoal() {
            GoalUIColor = configToUse.Bind("Goal UI", "Color", "#ff5f00", "Color for goal UI");
            GoalUISlashColor = configToUse.Bind("Goal UI", "Slash Color", "#7d250b", "Color for the slash in the goal UI");
        }
        /// <summary>
        /// Binds three input-behaviour switches through configToUse, each false by default.
        /// </summary>
        private void ConfigControls() {
            WASDCancelsTumbleImmediately = configToUse.Bind("Controls", "WASD Cancels Tumble Immediately", false, "If using WASD does NOT wait for you to stop moving before making you get up from a tumble");
            SpaceToExitCrouch = configToUse.Bind("Controls", "Jumping Exits Crouch", false, "If jumping automatically uncrouches you");
            SprintToExitCrouch = configToUse.Bind("Controls", "Sprinting Exits Crouch", false, "If trying to sprint while crouched will automatically uncrouch you");
        }
        /// <summary>
        /// Binds seven crosshair colors and attaches the same handler to each, so a change to any
        /// one of them calls AimPatch.Update while the game is running.
        /// </summary>
        private void ConfigAim() {
            AimColorDefault = configToUse.Bind("Crosshair", "Default Color", "#ffffff32", "Color for default crosshair");
            AimColorGrabbable = configToUse.Bind("Crosshair", "Object Hover Color", "#fff700ff", "Color for hovering over a grabbable object");
            AimColorGrab = configToUse.Bind("Crosshair", "Object Grab Color", "#ffffff1e", "Color for holding an object");
            AimColorRotate = configToUse.Bind("Crosshair", "Object Rotate Color", "#ffffff1e", "Color for rotating an object");
            AimColorClimbable = configToUse.Bind("Crosshair", "Climb Hover Color", "#005fffff", "Color for hovering over a climbable surface");
            AimColorClimb = configToUse.Bind("Crosshair", "Climb Grab Color", "#005fff49", "Color for climbing");
            AimColorDisabled = configToUse.Bind("Crosshair", "Climb Disabled Color", "#ff000057", "Color for the X when you are unable to climb");
            AimColorDefault.SettingChanged += delegate { AimPatch.Update(); };
            AimColorGrabbable.SettingChanged += delegate { AimPatch.Update(); };
            AimColorGrab.SettingChanged += delegate { AimPatch.Update(); };
            AimColorRotate.SettingChanged += delegate { AimPatch.Update(); };
            AimColorClimbable.SettingChanged += delegate { AimPatch.Update(); };
            AimColorClimb.SettingChanged += delegate { AimPatch.Update(); };
            AimColorDisabled.SettingChanged += delegate { AimPatch.Update(); };
        }
        /// <summary>
        /// Only the color has a change handler, which calls HurtVignettePatch.SpoofLerp. The
        /// health-based switch, the scales and the two display switches have none.
        /// </summary>
        private void ConfigHurtVignette() {
            HurtVignetteColor = configToUse.Bind("Hurt Vignette", "Color", "#b20000af", "Color of vignette");
            HurtVignetteHealthBased = configToUse.Bind("Hurt Vignette", "Health Based", false, "If the vignette should fade in the more your health goes down");
            // Max Scale allows 1.0 to 2.5 and Min Scale 0.5 to 2.0. The ranges are independent, so
            // both accept any value from 1.0 to 2.0, and either one may end up the larger.
            HurtVignetteHealthBasedScaleMax = configToUse.Bind("Hurt Vignette", "Max Scale", 2f, new ConfigDescription("(IF Health Based IS ENABLED ONLY) The scale of the vignette image when at max health.", new AcceptableValueRange<float>(1.0f, 2.5f)));
            HurtVignetteHealthBasedScaleMin = configToUse.Bind("Hurt Vignette", "Min Scale", 1f, new ConfigDescription("(IF Health Based IS ENABLED ONLY) The scale of the vignette image when at 0 health. Lowering this too far might make the vignette cover the screen a lot!", new AcceptableValueRange<float>(0.5f, 2.0f)));
            HurtVignetteWhileDead = configToUse.Bind("Hurt Vignette", "Display While Dead", false, "(IF Health Based IS ENABLED ONLY) If the vignette should remain on screen while you're dead");
            HurtVignetteAtMaxHealth = configToUse.Bind("Hurt Vignette", "Display at Max Health", false, "(IF Health Based IS ENABLED ONLY) If the vignette should remain on screen even if you're at max health");
            HurtVignetteColor.SettingChanged += delegate { HurtVignettePatch.SpoofLerp(); };
        }
        /// <summary>
        /// The shop cost color is separate from the three value-level colors. The two speeds are
        /// floats clamped to 0 to 20.
        /// </summary>
        private void ConfigWorldSpaceUIValue() {
            WorldSpaceValueUIEnablePatch = configToUse.Bind("Value UI", "Enable Patch", true, "Enables the patches for value UI. Disable for any compatibility purposes, disabling this will also disable all options below.");
            WorldSpaceValueUIColorMax = configToUse.Bind("Value UI", "Color (Max Value)", "#00a825", "Color of the value UI when holding a valuable at max value");
            WorldSpaceValueUIColorMed = configToUse.Bind("Value UI", "Color (Med Value)", "#00a825", "Color of the value UI when holding a valuable at about half its original value");
            WorldSpaceValueUIColorMin = configToUse.Bind("Value UI", "Color (Min Value)", "#00a825", "Color of the value UI when holding a valuable at min value (color will interpolate with max value as valuable's value goes down)");
            WorldSpaceValueUIColorCost = configToUse.Bind("Value UI", "Color (Shop Cost)", "#f13337", "Color of the value UI when hovering over/holding a shop item");
            WorldSpaceValueUICountUpTime = configToUse.Bind("Value UI", "Count-Up Speed", 15f, new ConfigDescription("How quickly to interpolate the value counting up. (Set to 0 to instantly change instead of animating.)", new AcceptableValueRange<float>(0f, 20f)));
            WorldSpaceValueUICountDownTime = configToUse.Bind("Value UI", "Count-Down Speed", 6f, new ConfigDescription("How quickly to interpolate the value counting down. (Set to 0 to instantly change instead of animating.)", new AcceptableValueRange<float>(0f, 20f)));
        }
        /// <summary>
        /// Breakpoints are bound in ascending dollar order. The keys write thousands with a dot
        /// ($1.000), and that exact text is the key BepInEx stores, so it must stay as it is for
        /// saved values to be found.
        /// </summary>
        private void ConfigWorldSpaceUIValueLost() {
            WSUIVL_EnablePatch = configToUse.Bind("Value Lost UI", "Enable Patch", true, "Enables the patches for value lost UI. Disable for any compatibility purposes, disabling this will also disable all options below.");
            WSUIVL_AlwaysDisplayWhenPossible = configToUse.Bind("Value Lost UI", "Always Display When Possible", false, "Attempts to always show the value lost UI at times when it wouldn't normally show (such as if an item falls into a pit, or is crushed by an extraction point)");
            WSUIVL_Color0 = configToUse.Bind("Value Lost UI", "Color at $0", "#f13337", "Color of the value lost UI at this dollar amount");
            // The scale range (0.5 to 2.0) and the timer range (1 to 10 seconds) are the same at
            // every breakpoint. Only the $0 scale default differs: 0.54 against 0.72.
            WSUIVL_Scale0 = configToUse.Bind("Value Lost UI", "Text scale at $0", 0.54f, new ConfigDescription("Size multiplier of the value lost UI at this dollar amount", new AcceptableValueRange<float>(0.5f, 2.0f)));
            WSUIVL_Timer0 = configToUse.Bind("Value Lost UI", "Display time at $0", 3f, new ConfigDescription("Time in seconds to display the value lost UI on-screen at this dollar amount", new AcceptableValueRange<float>(1.0f, 10.0f)));
            WSUIVL_Color1000 = configToUse.Bind("Value Lost UI", "Color at $1.000", "#f13337", "Color of the value lost UI at this dollar amount");
            WSUIVL_Scale1000 = configToUse.Bind("Value Lost UI", "Text scale at $1.000", 0.72f, new ConfigDescription("Size multiplier of the value lost UI at this dollar amount", new AcceptableValueRange<float>(0.5f, 2.0f)));
            WSUIVL_Timer1000 = configToUse.Bind("Value Lost UI", "Display time at $1.000", 3f, new ConfigDescription("Time in seconds to display the value lost UI on-screen at this dollar amount", new AcceptableValueRange<float>(1.0f, 10.0f)));
            WSUIVL_Color5000 = configToUse.Bind("Value Lost UI", "Color at $5.000", "#f13337", "Color of the value lost UI at this dollar amount");
            WSUIVL_Scale5000 = configToUse.Bind("Value Lost UI", "Text scale at $5.000", 0.72f, new ConfigDescription("Size multiplier of the value lost UI at this dollar amount", new AcceptableValueRange<float>(0.5f, 2.0f)));
            WSUIVL_Timer5000 = configToUse.Bind("Value Lost UI", "Display time at $5.000", 3f, new ConfigDescription("Time in seconds to display the value lost UI on-screen at this dollar amount", new AcceptableValueRange<float>(1.0f, 10.0f)));
            WSUIVL_Color10000 = configToUse.Bind("Value Lost UI", "Color at $10.000", "#f13337", "Color of the value lost UI at this dollar amount");
            WSUIVL_Scale10000 = configToUse.Bind("Value Lost UI", "Text scale at $10.000", 0.72f, new ConfigDescription("Size multiplier of the value lost UI at this dollar amount", new AcceptableValueRange<float>(0.5f, 2.0f)));
            WSUIVL_Timer10000 = configToUse.Bind("Value Lost UI", "Display time at $10.000", 3f, new ConfigDescription("Time in seconds to display the value lost UI on-screen at this dollar amount", new AcceptableValueRange<float>(1.0f, 10.0f)));
            WSUIVL_Color50000 = configToUse.Bind("Value Lost UI", "Color at $50.000", "#f13337", "Color of the value lost UI at this dollar amount");
            WSUIVL_Scale50000 = configToUse.Bind("Value Lost UI", "Text scale at $50.000", 0.72f, new ConfigDescription("Size multiplier of the value lost UI at this dollar amount", new AcceptableValueRange<float>(0.5f, 2.0f)));
            WSUIVL_Timer50000 = configToUse.Bind("Value Lost UI", "Display time at $50.000", 3f, new ConfigDescription("Time in seconds to display the value lost UI on-screen at this dollar amount", new AcceptableValueRange<float>(1.0f, 10.0f)));
            // Each Interpolate switch covers one of the three per-breakpoint values, and all
            // default to false.
            WSUIVL_InterpolateColor = configToUse.Bind("Value Lost UI", "Interpolate Color", false, "Whether to interpolate text color between value breakpoints");
            WSUIVL_InterpolateScale = configToUse.Bind("Value Lost UI", "Interpolate Scale", false, "Whether to interpolate text size multiplier between value breakpoints");
            WSUIVL_InterpolateTimer = configToUse.Bind("Value Lost UI", "Interpolate Timer", false, "Whether to interpolate display time between value breakpoints");

        }
        /// <summary>
        /// Binds three display switches and two gradient pairs. By its description, the value
        /// switch only applies when valuable names are shown.
        /// </summary>
        private void ConfigItemInfoUI() {
            ItemInfoUIShowValuableNames = configToUse.Bind("Item Info UI", "Show Names of Valuables", false, "Shows the names of valuables you grab at the bottom of your screen, similar to shop items");
            ItemInfoUIShowValuableValues = configToUse.Bind("Item Info UI", "Show Value of Valuables", false, "Shows the value of valuables alongside the name if Show Names of Valuables is enabled");
            ItemInfoUIShowItemBattery = configToUse.Bind("Item Info UI", "Show Battery of Items", false, "Shows the remaining charge of shop items alongside their name");
            ItemInfoUIGradStart = configToUse.Bind("Item Info UI", "Color Gradient (Top)", "#ffff00", "Color 1 for the Item Info UI gradient (applies to the top part of the vertical gradient");
            ItemInfoUIGradEnd = configToUse.Bind("Item Info UI", "Color Gradient (Bottom)", "#ff6300", "Color 2 for the Item Info UI gradient (applies to the bottom part of the vertical gradient");
            ItemInfoUIGradEnemyStart = configToUse.Bind("Item Info UI", "Enemy Color Gradient (Top)", "#ff0000", "Color 1 for the Item Info UI gradient when grabbing an enemy (applies to the top part of the vertical gradient");
            ItemInfoUIGradEnemyEnd = configToUse.Bind("Item Info UI", "Enemy Color Gradient (Bottom)", "#ff1a00", "Color 2 for the Item Info UI gradient when grabbing an enemy (applies to the bottom part of the vertical gradient");
        }
        /// <summary>
        /// The legacy entries cover the number display, and Round Bar Color is the only entry for
        /// the ring. The legacy shared-color switch defaults to true, unlike the health and stamina
        /// ones.
        /// </summary>
        private void ConfigOverchargeUI() {
            OverchargeUIShowLegacy = configToUse.Bind("Overcharge UI", "Show Legacy Number", false, "Whether to show the old overcharge UI, represented as a number at the top left of your screen");
            OverchargeUILegacySignColor = configToUse.Bind("Overcharge UI", "Legacy Sign Color", "#ff0000", "Color of the overcharge symbol for the legacy UI");
            OverchargeUILegacyColor = configToUse.Bind("Overcharge UI", "Legacy Color", "#ff0700", "Color of the overcharge number for the legacy UI");
            OverchargeUILegacyMaxColor = configToUse.Bind("Overcharge UI", "Legacy Max Color", "#fc0000", "Color of the overcharge max number for the legacy UI");
            OverchargeUILegacyMatchSlash = configToUse.Bind("Overcharge UI", "Legacy Use Same Color for Current and Max", true, "If the max number and current number use the same color (true in vanilla)");
            OverchargeUILegacySignAsBar = configToUse.Bind("Overcharge UI", "Use Legacy Sign as Overcharge Meter", true, "If the overcharge symbol should be used as a meter");
            OverchargeUIRoundBarColor = configToUse.Bind("Overcharge UI", "Round Bar Color", "#ff00004b", "Color of the standard ring UI");
            OverchargeUILegacyLabel = configToUse.Bind("Overcharge UI", "Legacy Label", "", "A text label appended to the max overcharge number. For example, using \"OC\" would make overcharge show up as \"50 /100OC\" in-game.");
        }
        /// <summary>
        /// Binds map settings in three sections. Object colors get SettingChanged handlers and
        /// geometry colors have none. Screen colors go to Config rather than configToUse, so they
        /// stay in the plugin's own file whichever file SetupConfig chose.
        /// </summary>
        private void ConfigMap() {
            // Map Objects
            MapObjectValuableColor = configToUse.Bind("Map Objects", "Valuable Object Color", "#ffd300", "Color of the valuable dots on the map.");
            MapObjectItemColor = configToUse.Bind("Map Objects", "Item Object Color", "#00ffeb", "Color of the shop item dots on the map.");
            MapObjectDeathHeadColor = configToUse.Bind("Map Objects", "Death Head Color", "#ff000e", "Color of the death head dots on the map.");
            MapObjectPlayerColor = configToUse.Bind("Map Objects", "Player Color", "#72ff79", "Color of the main player arrow on the map.");
            // Two statements share this line: the door color is bound first, then the backtrack
            // start color.
            MapObjectDoorColor = configToUse.Bind("Map Objects", "Door Color", "#45ff50", "Color of the doors on the map.");            MapObjectBacktrackColorStart = configToUse.Bind("Map Objects", "Backtrack Color", "#ffffff", "Color of the dots on the map that make a path to the current objective.");
            MapObjectBacktrackColorEnd = configToUse.Bind("Map Objects", "Backtrack Fade Color", "#ffffff", "If set to a different color than Backtrack Color, the path dots on the map will fade to THIS color as the dots get further away from the player.");

            // Valuables get their own refresh call, while the item and death head colors both call
            // MapPatch.UpdateAllItems.
            MapObjectValuableColor.SettingChanged += delegate { MapPatch.UpdateAllValuables(); };
            MapObjectItemColor.SettingChanged += delegate { MapPatch.UpdateAllItems(); };
            MapObjectDeathHeadColor.SettingChanged += delegate { MapPatch.UpdateAllItems(); };
            // Player, door and backtrack colors call into DirtFinderPatches rather than MapPatch,
            // and both backtrack entries call the same method with null.
            MapObjectPlayerColor.SettingChanged += delegate { DirtFinderPatches.UpdatePlayer(); };
            MapObjectDoorColor.SettingChanged += delegate { DirtFinderPatches.UpdateAllDoorTargets(); };
            MapObjectBacktrackColorStart.SettingChanged += delegate { DirtFinderPatches.UpdateBacktrack(null); };
            MapObjectBacktrackColorEnd.SettingChanged += delegate { DirtFinderPatches.UpdateBacktrack(null); };

            // Map Geometry
            MapWallColor = configToUse.Bind("Map Geometry", "Wall Color", "#077600", "Color of walls on the map. (APPLIES ON LEVEL LOAD)");
            MapFloorColor = configToUse.Bind("Map Geometry", "Floor Color", "#004803", "Color of floors on the map. (APPLIES ON LEVEL LOAD)");
            MapStairsColor = configToUse.Bind("Map Geometry", "Stairs Color", "#2aff37", "Color of stairs on the map. (APPLIES ON LEVEL LOAD)");
            MapInactiveWallColor = configToUse.Bind("Map Geometry", "Inactive Wall Color", "#8e4000", "Color of walls for inactive extraction points on the map. (APPLIES ON LEVEL LOAD)");
            MapInactiveFloorColor = configToUse.Bind("Map Geometry", "Inactive Floor Color", "#542400", "Color of floors for inactive extraction points on the map. (APPLIES ON LEVEL LOAD)");
            MapTruckWallColor = configToUse.Bind("Map Geometry", "Truck Wall Color", "#00797d", "Color of truck walls (ALSO USED FOR ACTIVE EXTRACTION POINTS) on the map. (APPLIES ON LEVEL LOAD)");
            MapTruckFloorColor = configToUse.Bind("Map Geometry", "Truck Floor Color", "#005154", "Color of truck floors (ALSO USED FOR ACTIVE EXTRACTION POINTS) on the map. (APPLIES ON LEVEL LOAD)");
            MapUsedWallColor = configToUse.Bind("Map Geometry", "Used Wall Color", "#950001", "Color of walls for completed extraction points on the map. (APPLIES ON LEVEL LOAD)");
            MapUsedFloorColor = configToUse.Bind("Map Geometry", "Used Floor Color", "#4d0005", "Color of floors for completed extraction points on the map. (APPLIES ON LEVEL LOAD)");
            MapUnexploredOutlineColor = configToUse.Bind("Map Geometry", "Unexplored Outline Color", "#008908", "Color of the outlines of unexplored rooms on the map. (APPLIES ON LEVEL LOAD)");
            MapUnexploredColor = configToUse.Bind("Map Geometry", "Unexplored Color", "#000000", "Color of the shaded area for unexplored rooms on the map. (APPLIES ON LEVEL LOAD)");
            MapUnexploredGraphicColor = configToUse.Bind("Map Geometry", "Unexplored Graphic Color", "#00bc09", "Color of the question mark symbol (?) for unexplored rooms on the map. (APPLIES ON LEVEL LOAD)");

            // Map Screen
            MapAmbientColor = Config.Bind("Map Screen", "Ambient Glow Color", "#00ff19", "The color of the glow that the map screen gives off");
            MapBackgroundColor = Config.Bind("Map Screen", "Screen Backdrop Color", "#004f02", "The color of the background plane behind all of the map objects on the screen");
            MapBackgroundColor.SettingChanged += delegate { MapPatch.UpdateBG(); };
        }
        /// <summary>
        /// Separate entries cover the leading zeros of the speed readout and of the dollar readout;
        /// no entry here has a change handler.
        /// </summary>
        private void ConfigVehicleUI() {
            VehicleSpeedColor = configToUse.Bind("Vehicle UI", "Speed Color", "#ffeb04", "Color for the speedometer.");
            VehicleSpeedLeadingZeroColor = configToUse.Bind("Vehicle UI", "Speed Color (Leading Zeros)", "#4a151080", "Color for the darker leading zeros in the speedometer.");
            VehicleSpeedLabelColor = configToUse.Bind("Vehicle UI", "Speed Label Color", "#ffeb04", "Color for the speedometer label (eg. \"km/h\").");
            VehicleDollarSignColor = configToUse.Bind("Vehicle UI", "Dollar Sign Color", "#558b2f80", "Color for the dollar sign.");
            VehicleDollarValueColor = configToUse.Bind("Vehicle UI", "Dollar Value Color", "#ffff00a6", "Color for the dollar value.");
            VehicleDollarValueLeadingZeroColor = configToUse.Bind("Vehicle UI", "Dollar Value Color (Leading Zeros)", "#4a151080", "Color for the darker leading zeros in the dollar value.");

        }
        /// <summary>
        /// Bound to Config directly, like the map screen colors, so Use Global Config does not move
        /// these three entries to the per-user file.
        /// </summary>
        private void ConfigInventoryUI() {
            InventorySlotBgColor = Config.Bind("Inventory UI", "Background Color", "#00000064", "The background color of inventory slots (recommended to have transparency)");
            InventorySlotNumColor = Config.Bind("Inventory UI", "Slot Number Color", "#5e5e5e", "The color of the slot number for an empty inventory slot");
            InventorySlotNumOccupiedColor = Config.Bind("Inventory UI", "Occupied Slot Number Color", "#ffffff", "The color of the smaller corner slot number for when an item is occupying the slot");
        }
        /// <summary>
        /// Six single-color entries for separate UI elements. By its description, the big message
        /// color is used only when a message gives no color of its own.
        /// </summary>
        private void ConfigMiscUI() {
            CurrencyUIColor = configToUse.Bind("Misc UI", "Currency UI Color", "#c9e9e6", "Color for your team's current money");
            MissionUIColor = configToUse.Bind("Misc UI", "Mission UI Color", "#ffffff", "Color for the current mission text (the \"FOCUS\" text that displays your objective in the bottom left)");
            ToggleMuteUIColor = configToUse.Bind("Misc UI", "Toggle Mute UI Color", "#ff9400", "Color for the muted mic icon that appears at the bottom right when toggling mute");
            BigMessageUIColor = configToUse.Bind("Misc UI", "Big Message UI Color", "#ffffff", "Color for the big messages that appear at the bottom right (such as \"EXTRACTION POINT COMPLETED\"), this will only take effect if the big message doesn't specify a color on its own (none of the vanilla ones do, but some mods may)");
            UpgradeNameColor = configToUse.Bind("Misc UI", "Upgrade Names Color", "#ff8d00", "Color for the names of upgrades in the upgrades list");
            UpgradeValueColor = configToUse.Bind("Misc UI", "Upgrade Values Color", "#ffffff", "Color for the values (numbers) of upgrades in the upgrades list");
        }
        /// <summary>
        /// Called only from the branch in Awake that finds the Goop Upgrades plugin, after
        /// SetupConfig. Its section therefore appears only for users who have that plugin, and it
        /// lands in whichever file configToUse names.
        /// </summary>
        private void ConfigGoopUpgrades() {
            GoopUpgrades_ShieldSignColor = configToUse.Bind("Compatibility - Goop Upgrades", "Shield Sign Color", "#366dff", "The color of the shield sign");
            GoopUpgrades_ShieldColor = configToUse.Bind("Compatibility - Goop Upgrades", "Shield Color", "#366dff", "The color of the current shield number");
            GoopUpgrades_ShieldMaxColor = configToUse.Bind("Compatibility - Goop Upgrades", "Max Shield Color", "#0000ff", "The color of the max shield number");
            GoopUpgrades_ShieldMaxMatchSlash = configToUse.Bind("Compatibility - Goop Upgrades", "Use Same Color for Max and Current Shield", false, "If the max shield number and current shield number use the same color (true in vanilla)");
            GoopUpgrades_ShieldPlusSignAsShieldBar = configToUse.Bind("Compatibility - Goop Upgrades", "Use Shield Sign as Shield Bar", true, "If the shield sign should be used as a progress bar");
            GoopUpgrades_ShieldLabel = configToUse.Bind("Compatibility - Goop Upgrades", "Shield Label", "", "A text label appended to the max shield number. For example, using \"SH\" would make shield show up as \"10 /10SH\" in-game.");
        }
    }
}
