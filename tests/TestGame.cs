using System;
using System.IO;
using System.Linq;
using BepInEx.Bootstrap;
using HarmonyLib;
using RepoHUDTweaks;
using UnityEngine;
using Xunit;

// The game is one world with static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh for a test, as a new process would, in a new temporary folder.</summary>
public static class TestGame
{
    public const float Frame = 1f / 60f;

    /// <summary>
    /// Empties the world and removes every patch, lets beforeLoad write into the folder, loads the
    /// plugins through the host, and creates the host's scene. Returns the folder.
    /// </summary>
    public static string Start(bool otherPlugins = true, Action<string> beforeLoad = null)
    {
        Engine.Reset();
        Chainloader.PluginInfos.Clear();
        new Harmony("tests").UnpatchAll();
        (SemiFunc.menuLevel, SemiFunc.movementX, SemiFunc.movementY) = (false, 0f, 0f);
        SemiFunc.inputsDown.Clear();
        string folder = Directory.CreateTempSubdirectory("RepoHUDTweaks.Tests.").FullName;
        beforeLoad?.Invoke(folder);
        Host.Load(folder, otherPlugins, otherPlugins);
        // The value-lost break points hold the settings bound when their class is first used, once
        // per process; a new start binds new ones, so their initializer's code runs again here.
        unsafe
        {
            ((delegate*<void>)typeof(Plugin).Assembly.GetType("RepoHUDTweaks.patches.WorldSpaceUIValueLostPatch")
                .TypeInitializer.MethodHandle.GetFunctionPointer())();
        }
        Host.CreateScene();
        return folder;
    }

    /// <summary>How many methods the plugin's patches are on now.</summary>
    public static int PatchedMethods()
        => Harmony.GetAllPatchedMethods().Count(method => Harmony.GetPatchInfo(method).Owners.Contains("Welvevio.PlayerTweaks"));

    public static void Frames(int count = 1) => Engine.RunFrames(count, Frame);

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);

    public static T Child<T>(Component parent, string path) => parent.transform.Find(path).GetComponent<T>();

    public static string Hex(Color color) => "#" + ColorUtility.ToHtmlStringRGBA(color);

    public static string ConfigFile(string folder, string name) => Path.Combine(folder, "BepInEx", "config", name);

    public static string GlobalFile(string folder) => Path.Combine(folder, "persistent", "Welvevio.PlayerTweaks.GlobalFile.cfg");

    public static void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }
}
