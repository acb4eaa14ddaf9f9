/*
 * Serves as the mod's entry point. It builds the config when the mod initializes and registers the
 * settings UI once the SDK is ready. At game start it copies the two disable toggles into static
 * flags for Config's key handlers and keeps them updated through change subscriptions.
 */
using RedLoader;
using SonsSdk;
using UnityEngine;
using System;
using SUI;

namespace PumpkinDecor
{
    public class PumpkinDecor : SonsMod
    {

        static bool _disable1bool;
        static bool _disable2bool;
        public static bool disable1bool => _disable1bool;
        public static bool disable2bool => _disable2bool;

        public PumpkinDecor()
        {
            HarmonyPatchAll = true;
        }

        // Called before OnSdkInitialized
        protected override void OnInitializeMod()
        {
            Config.Init();
        }

        // Called when SonsSdk is initialized
        protected override void OnSdkInitialized()
        {
            PumpkinDecorUi.Create();
            // The settings UI is generated from Config's static entries, so it depends on
            // Config.Init having already run in OnInitializeMod.
            SettingsRegistry.CreateSettings(this, null, typeof(Config), false, null);
        }

        // Called when the game creates the Sons Of The Forest scene
        protected override void OnGameStart()
        {
            _disable1bool = Config.Disable1.Value;
            _disable2bool = Config.Disable2.Value;
            // The handler reads the entry's current value, not the callback arguments.
            Config.Disable1.OnValueChanged.Subscribe((prev, value) =>
            {
                if (Config.Disable1.Value == true) { _disable1bool = true; } else { _disable1bool = false; }
            });
            Config.Disable2.OnValueChanged.Subscribe((prev, value) =>
            {
                if (Config.Disable2.Value == true) { _disable2bool = true; } else { _disable2bool = false; }
            });
        }
    }
}
