// Stand-in for BepInEx 5, the plugin loader: the plugin attribute and base class, the loader's
// plugin registry, the config folder, config files with their entries, and log sources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }

        /// <summary>
        /// Name and Version are dropped here, but BepInEx keeps both as properties and parses
        /// Version.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        /// <summary>This plugin's own settings, in ConfigPath/&lt;guid&gt;.cfg; not written until something is bound.</summary>
        public Configuration.ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            string guid = GetType().GetCustomAttribute<BepInPlugin>().GUID;
            Config = new Configuration.ConfigFile(Path.Combine(Paths.ConfigPath, guid + ".cfg"), false);
        }
    }

    /// <summary>
    /// ConfigPath has a public setter here so the host can point it at any folder; in BepInEx the
    /// loader fills it in and the setter is private.
    /// </summary>
    public static class Paths
    {
        /// <summary>The folder of the config files; the host sets it.</summary>
        public static string ConfigPath { get; set; }
    }

    public class PluginInfo
    {
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        /// <summary>Every loaded plugin, under its guid.</summary>
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

        private static GameObject manager;

        /// <summary>
        /// Loads a plugin as the loader does: registers it under its guid, then adds it as a
        /// component of the manager object, so its Awake runs.
        /// </summary>
        public static void LoadPlugin(Type pluginType)
        {
            PluginInfos[pluginType.GetCustomAttribute<BepInPlugin>().GUID] = new PluginInfo();
            if (!manager)
                manager = new GameObject("BepInEx_Manager");
            manager.AddComponent(pluginType);
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public void LogMessage(object data) => Console.WriteLine($"[Message:{SourceName}] {data}");

        public void LogWarning(object data) => Console.WriteLine($"[Warning:{SourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// A settings file of sections and "Key = value" lines. It is read when opened; values found
    /// there are kept, bound or not, and every Bind or change of a value writes the whole file.
    /// </summary>
    public class ConfigFile
    {
        // Each (section, key) holds its ConfigEntryBase once bound, else the text read from the file.
        private readonly OrderedDictionary<(string Section, string Key), object> settings = new();

        public string ConfigFilePath { get; }

        public ConfigFile(string configPath, bool saveOnInit)
        {
            ConfigFilePath = configPath;
            if (File.Exists(configPath))
                Reload();
            if (saveOnInit)
                Save();
        }

        /// <summary>Reads the file again: bound entries take its values, the rest is kept as text.</summary>
        public void Reload()
        {
            string section = "";
            foreach (string line in File.ReadAllLines(ConfigFilePath).Select(l => l.Trim()))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2);
                else if (!line.StartsWith("#") && line.Contains('='))
                {
                    var key = (section, line.Substring(0, line.IndexOf('=')).Trim());
                    string text = line.Substring(line.IndexOf('=') + 1).Trim();
                    if (settings.TryGetValue(key, out object found) && found is ConfigEntryBase entry)
                        entry.SetSerializedValue(text);
                    else
                        settings[key] = text;
                }
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
            => Bind(section, key, defaultValue, new ConfigDescription(description));

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            if (settings.TryGetValue((section, key), out object found) && found is ConfigEntry<T> bound)
                return bound;

            var entry = new ConfigEntry<T>(this, defaultValue, configDescription);
            if (found is string text)
            {
                try { entry.SetSerializedValue(text); }
                catch (FormatException) { }
            }
            settings[(section, key)] = entry;
            Save();
            return entry;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ConfigFilePath)));
            using var writer = new StreamWriter(ConfigFilePath);
            foreach (var section in settings.GroupBy(s => s.Key.Section))
            {
                writer.WriteLine($"[{section.Key}]");
                writer.WriteLine();
                foreach (var setting in section)
                {
                    if (setting.Value is ConfigEntryBase entry)
                        writer.WriteLine($"## {entry.Description.Description}");
                    writer.WriteLine($"{setting.Key.Key} = {(setting.Value as ConfigEntryBase)?.GetSerializedValue() ?? setting.Value}");
                    writer.WriteLine();
                }
            }
        }

        internal void OnSettingChanged(ConfigEntryBase entry)
        {
            Save();
            entry.RaiseSettingChanged();
        }
    }

    public abstract class ConfigEntryBase
    {
        public ConfigFile ConfigFile { get; }
        public ConfigDescription Description { get; }

        public event EventHandler SettingChanged;

        public abstract object BoxedValue { get; set; }

        protected ConfigEntryBase(ConfigFile configFile, ConfigDescription description)
        {
            ConfigFile = configFile;
            Description = description;
        }

        public string GetSerializedValue()
            => BoxedValue is bool b ? (b ? "true" : "false") : Convert.ToString(BoxedValue, CultureInfo.InvariantCulture);

        public abstract void SetSerializedValue(string value);

        internal void RaiseSettingChanged() => SettingChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        private T typedValue;

        internal ConfigEntry(ConfigFile configFile, T defaultValue, ConfigDescription description)
            : base(configFile, description)
        {
            typedValue = Clamp(defaultValue);
        }

        /// <summary>Setting a new value clamps it, writes the file and raises SettingChanged.</summary>
        public T Value
        {
            get => typedValue;
            set
            {
                value = Clamp(value);
                if (Equals(typedValue, value))
                    return;
                typedValue = value;
                ConfigFile.OnSettingChanged(this);
            }
        }

        public override object BoxedValue
        {
            get => Value;
            set => Value = (T)value;
        }

        /// <summary>
        /// Text is parsed with Convert.ChangeType, so enum entries can't be read and a bad value
        /// throws out of Reload; BepInEx parses with its TOML type converter, which handles enums,
        /// and logs a warning instead of throwing.
        /// </summary>
        public override void SetSerializedValue(string text)
            => typedValue = Clamp((T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture));

        private T Clamp(T candidate)
            => Description.AcceptableValues == null ? candidate : (T)Description.AcceptableValues.Clamp(candidate);
    }

    public class ConfigDescription
    {
        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }

        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null)
        {
            Description = description;
            AcceptableValues = acceptableValues;
        }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public T MinValue { get; }
        public T MaxValue { get; }

        /// <summary>
        /// This stub doesn't check that the minimum is below the maximum; BepInEx's constructor
        /// throws an ArgumentException when it isn't.
        /// </summary>
        public AcceptableValueRange(T minValue, T maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public override object Clamp(object value)
        {
            if (MaxValue.CompareTo(value) < 0)
                return MaxValue;
            return MinValue.CompareTo(value) > 0 ? MinValue : value;
        }
    }
}
