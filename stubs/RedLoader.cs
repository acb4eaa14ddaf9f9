// Stand-in for the RedLoader mod loader and its SonsSdk: settings in memory, key input, the settings panel, and Loader.
using System.ComponentModel;
using System.Reflection;
using RedLoader;
using SonsSdk;
using SonsSdk.Attributes;
using TMPro;
using UnityEngine;

namespace RedLoader
{
    public static class ConfigSystem
    {
        /// <summary>
        /// Nothing is read from or written to a file here, while RedLoader keeps the category in
        /// the named file.
        /// </summary>
        public static ConfigCategory CreateFileCategory(string identifier, string displayName, string fileName) => new();
    }

    public class ConfigCategory
    {
        public ConfigEntry<T> CreateEntry<T>(string identifier, T value, string displayName, string description) => new() { Value = value, DisplayName = displayName };

        public KeybindConfigEntry CreateKeybindEntry(string identifier, Preferences.EInputKey key, string displayName, string description) => new() { Value = key, DisplayName = displayName };
    }

    public abstract class ConfigEntry
    {
        public string DisplayName { get; internal set; }
        public abstract object BoxedValue { get; }

        public abstract void SetValue(string text);
    }

    public class ConfigEntry<T> : ConfigEntry
    {
        public ValueChangedEvent OnValueChanged { get; } = new();

        public T Value
        {
            get;
            set
            {
                var prev = field;
                field = value;
                OnValueChanged.handlers?.Invoke(prev, value);
            }
        }

        public override object BoxedValue => Value;

        public override void SetValue(string text) => Value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);

        public class ValueChangedEvent
        {
            internal Action<T, T> handlers;

            public void Subscribe(Action<T, T> handler) => handlers += handler;
        }
    }

    public class KeybindConfigEntry : ConfigEntry<Preferences.EInputKey>
    {
    }

    public class Preferences
    {
        public enum EInputKey
        {
            A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
        }
    }

    public static class Loader
    {
        // An asset listed in the bundle file Mods/<mod>/<bundle> beside the program is an empty object named after it.
        public static void Load(SonsMod mod)
        {
            mod.OnInitializeMod();
            var assembly = mod.GetType().Assembly;
            foreach (var type in assembly.GetTypes().Where(t => t.IsDefined(typeof(AssetBundleAttribute))))
            {
                var paths = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Mods", assembly.GetName().Name, type.GetCustomAttribute<AssetBundleAttribute>().Name));
                foreach (var property in type.GetProperties())
                {
                    var path = property.GetCustomAttribute<AssetReferenceAttribute>()?.Path;
                    if (paths.Contains(path))
                    {
                        var asset = new GameObject(Path.GetFileNameWithoutExtension(path));
                        GameObject.World.Remove(asset);
                        property.SetValue(null, asset);
                    }
                }
            }
            mod.OnSdkInitialized();
        }

        public static void StartGame(SonsMod mod) => mod.OnGameStart();
    }
}

namespace SonsSdk
{
    public abstract class SonsMod
    {
        public bool HarmonyPatchAll { get; set; }

        protected internal abstract void OnInitializeMod();

        protected internal abstract void OnSdkInitialized();

        protected internal abstract void OnGameStart();
    }

    public static class ModInputCache
    {
        static readonly List<(KeybindConfigEntry Keybind, Action Action)> actions = [];

        public static void Notify(KeybindConfigEntry keybind, Action action) => actions.Add((keybind, action));

        public static void Press(Preferences.EInputKey key)
        {
            foreach (var (keybind, action) in actions.Where(a => a.Keybind.Value == key))
            {
                action();
            }
        }
    }
}

namespace SonsSdk.Attributes
{
    public class SettingsUiHeaderAttribute : Attribute
    {
        public SettingsUiHeaderAttribute(string text, TextAlignmentOptions alignment, bool lightText) => Text = text;

        public string Text { get; }
    }

    public class AssetBundleAttribute(string name) : Attribute
    {
        public string Name => name;
    }

    public class AssetReferenceAttribute(string path) : Attribute
    {
        public string Path => path;
    }
}

namespace SUI
{
    public static class SettingsRegistry
    {
        // Header texts and entry names in order
        public static readonly List<string> Lines = [];
        public static readonly Dictionary<string, ConfigEntry> Entries = [];

        public static void CreateSettings(SonsMod mod, object icon, Type configType, bool changesNeedRestart, Action callback)
        {
            foreach (var property in configType.GetProperties())
            {
                Lines.AddRange(property.GetCustomAttributes<SettingsUiHeaderAttribute>().Select(header => header.Text));
                if (property.GetValue(null) is ConfigEntry entry)
                {
                    Lines.Add(property.Name);
                    Entries[property.Name] = entry;
                }
            }
        }
    }
}
