/*
 * Tests the mod in the stub game: P toggles a pumpkin on the skull nearest the player, J puts one
 * on every skull, and settings turn the keys off or rebind P. Dispose resets the shared world,
 * player and keybind after each test.
 */
using RedLoader;
using TheForest.Utils;
using UnityEngine;
using Xunit;
using static RedLoader.Preferences;
using static SonsSdk.ModInputCache;
using static SUI.SettingsRegistry;

namespace PumpkinDecor.Tests
{
    public class PumpkinDecorTests : IDisposable
    {
        /// <summary>
        /// A static constructor runs once, so Loader.Load and the mod hooks it calls happen a
        /// single time and their effects are shared by every test.
        /// </summary>
        static PumpkinDecorTests()
        {
            Loader.Load(new PumpkinDecor());
        }

        public void Dispose()
        {
            GameObject.World.Clear();
            LocalPlayer.GameObject = null;
            // The third test rebinds this entry to K; without the reset, a later test pressing P
            // would do nothing.
            Config.PlacePumpkins.Value = EInputKey.P;
        }

        /// <summary>
        /// The player stands at the origin unless moved, so z is the object's distance from it.
        /// </summary>
        static MeshRenderer Thing(string name, float z)
        {
            var renderer = new GameObject(name).AddComponent<MeshRenderer>();
            renderer.transform.position = new Vector3(0, 0, z);
            return renderer;
        }

        [Fact]
        public void PTogglesAPumpkinOnTheNearestSkull()
        {
            var far = Thing("Skull", 5);
            var near = Thing("SkullOnStick", 3);
            var rock = Thing("Rock", 1);
            Press(EInputKey.P);
            // Without a LocalPlayer the key places nothing.
            Assert.Empty(near.transform);

            LocalPlayer.GameObject = new GameObject("Player");
            // With the player at the origin, the rock at 1 is nearest but is no skull, so the
            // skull at 3 wins over the one at 5.
            Press(EInputKey.P);
            var pumpkin = Assert.Single(near.transform).Cast<Transform>();
            Assert.Equal("PumpkinPrefab(Clone)", pumpkin.name);
            Assert.Equal(1.2f, pumpkin.localScale.x);
            Assert.False(near.enabled);
            Assert.Empty(far.transform.Concat(rock.transform));

            Press(EInputKey.P);
            Assert.Empty(near.transform);
            Assert.True(near.enabled);
        }

        [Fact]
        public void JPutsOnePumpkinOnEverySkull()
        {
            var rock = Thing("Rock", 1);
            var skulls = new[] { Thing("Skull", 5), Thing("SkullOnStick", 3) };
            Press(EInputKey.J);
            // A second press adds no further pumpkins, as the Single checks below show.
            Press(EInputKey.J);
            Assert.All(skulls, skull => Assert.Equal("PumpkinPrefab(Clone)", Assert.Single(skull.transform).name));
            Assert.Empty(rock.transform);
        }

        [Fact]
        public void SettingsPanelTogglesStopTheKeysAndAMovedKeybindFires()
        {
            LocalPlayer.GameObject = new GameObject("Player");
            var near = Thing("Skull", 2);
            var far = Thing("Skull", 9);
            Entries["Disable1"].SetValue("true");
            Loader.StartGame(new PumpkinDecor());
            Entries["Disable2"].SetValue("true");
            Press(EInputKey.P);
            Press(EInputKey.J);
            Assert.Empty(near.transform.Concat(far.transform));

            Entries["Disable1"].SetValue("false");
            Entries["Disable2"].SetValue("false");
            Press(EInputKey.P);
            Press(EInputKey.J);
            Assert.False(near.enabled);
            Assert.Single(far.transform);

            Entries["PlacePumpkins"].SetValue("K");
            // After rebinding, P no longer fires, so the near skull stays hidden until K removes
            // its pumpkin.
            Press(EInputKey.P);
            Assert.False(near.enabled);
            Press(EInputKey.K);
            Assert.True(near.enabled);
        }
    }
}
