using System.IO;
using BepInEx;
using BepInEx.Bootstrap;
using RepoHUDTweaks;
using UnityEngine;

/// <summary>
/// The host's part, on the stand-ins: the loader loads the plugins, and the game creates its
/// objects. The tests start the game through it too.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts as the loader would: config files under folder/BepInEx/config, the game's persistent
    /// data under folder/persistent, then the other plugins, then this one.
    /// </summary>
    public static void Load(string folder, bool goopUpgrades = true, bool walkieTalkie = true)
    {
        Paths.ConfigPath = Path.Combine(folder, "BepInEx", "config");
        Application.persistentDataPath = Path.Combine(folder, "persistent");
        if (goopUpgrades)
            Chainloader.LoadPlugin(typeof(GoopUpgrades.Plugin));
        if (walkieTalkie)
            Chainloader.LoadPlugin(typeof(Omni.WalkieTalkie.WalkieTalkiePlugin.Plugin));
        Chainloader.LoadPlugin(typeof(Plugin));
    }

    /// <summary>
    /// Creates one of each object the plugin touches, mid-level: health and energy partway down, a
    /// damaged valuable held, a tumble under way with movement pressed, crouch toggled and jump pressed.
    /// </summary>
    public static void CreateScene()
    {
        Spawn<LevelGenerator>("Level Generator").Generated = true;
        PlayerAvatar avatar = Spawn<PlayerAvatar>("Player");
        avatar.playerHealth.health = 60;
        avatar.isTumbling = true;
        PlayerController controller = Spawn<PlayerController>("Player Controller");
        controller.EnergyCurrent = 13.1f;
        controller.toggleCrouch = controller.JumpImpulse = true;
        SemiFunc.movementY = 1f;

        Spawn<HealthUI>("Health");
        Spawn<EnergyUI>("Energy");
        Spawn<TumbleUI>("Tumble");
        ItemUpgradePlayerTumbleWingsLogic wings = Spawn<ItemUpgradePlayerTumbleWingsLogic>("Tumble Wings Logic");
        wings.tumbleWingTimer = 0.5f;
        Spawn<TumbleWingsUI>("Tumble Wings").itemUpgradePlayerTumbleWingsLogic = wings;
        HaulUI haul = Spawn<HaulUI>("Haul");
        (haul.haul, haul.haulGoal) = (12, 20);
        GoalUI goal = Spawn<GoalUI>("Goal");
        (goal.extractionPointsCompleted, goal.extractionPoints) = (1, 3);
        Spawn<Aim>("Aim");
        Spawn<HurtVignette>("Hurt Vignette");
        Spawn<WorldSpaceUIValue>("Value");
        Spawn<WorldSpaceUIParent>("World Space UI");
        Spawn<ItemInfoUI>("Item Info");
        PhysGrabber grabber = Spawn<PhysGrabber>("Grabber");
        grabber.isLocal = true;
        grabber.physGrabBeamOverChargeFloat = 0.5f;
        grabber.grabbedPhysGrabObject = Valuable("Valuable Manor Vase(Clone)", 800f, 600f);
        Spawn<OverchargeUI>("Overcharge");
        Spawn<OverchargeRoundBarUI>("Overcharge Round Bar");

        Transform display = new GameObject("Map Display").transform;
        Spawn<Map>("Map", display);
        Spawn<DirtFinderCounter>("Counter", display);
        Spawn<DirtFinderMapPlayer>("Map Player", display);
        Spawn<DirtFinderMapDoorTarget>("Map Door", display);
        Spawn<MapValuable>("Map Valuable", display);
        Spawn<MapBacktrack>("Map Backtrack", display);
        Spawn<MapCustom>("Shop Item").color = new Color(0f, 1f, 235f / 255f);
        Spawn<MapCustom>("Death Head").color = new Color(1f, 0f, 14f / 255f);

        Spawn<VehicleUI>("Vehicle");
        Spawn<InventorySpot>("Inventory Spot");
        Spawn<CurrencyUI>("Currency").currency = 45;
        Spawn<MissionUI>("Mission");
        Spawn<ToggleMuteUI>("Toggle Mute");
        Spawn<BigMessageUI>("Big Message");
        Spawn<StatsUI>("Stats");
        if (Chainloader.PluginInfos.ContainsKey("GoopSwagger.GoopUpgrades"))
        {
            GoopUpgrades.PlayerShield shield = avatar.gameObject.AddComponent<GoopUpgrades.PlayerShield>();
            (shield.shieldValue, shield.shieldMax) = (5, 10);
            Spawn<GoopUpgrades.ShieldUI>("Shield");
        }
        if (Chainloader.PluginInfos.ContainsKey("omni.repo.walkietalkie"))
            Spawn<Omni.WalkieTalkie.WalkieTalkiePlugin.WalkieController>("Walkie");
    }

    /// <summary>A valuable (name as the game gives it) that can be grabbed and broken.</summary>
    public static PhysGrabObject Valuable(string name, float dollarValueOriginal, float dollarValueCurrent)
    {
        ValuableObject valuable = Spawn<ValuableObject>(name);
        (valuable.dollarValueOriginal, valuable.dollarValueCurrent) = (dollarValueOriginal, dollarValueCurrent);
        valuable.gameObject.AddComponent<PhysGrabObjectImpactDetector>();
        PhysGrabObject grabObject = valuable.gameObject.AddComponent<PhysGrabObject>();
        grabObject.isValuable = true;
        return grabObject;
    }

    public static T Spawn<T>(string name, Transform parent = null) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }
}
