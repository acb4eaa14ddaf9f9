/*
 * Runs the mod as a console program: it loads and starts one PumpkinDecor, prints the settings
 * panel, then reads one command per line and after each prints every rendered object with its
 * position, visibility and children.
 */
using RedLoader;
using SonsSdk;
using TheForest.Utils;
using UnityEngine;
using static SUI.SettingsRegistry;

namespace PumpkinDecor.Example
{
    // Plays the game's part, taking the world, key presses and settings from input.
    public static class Program
    {
        public static void Main()
        {
            var mod = new PumpkinDecor();
            Loader.Load(mod);
            Loader.StartGame(mod);
            // Header texts print as they are; entry names print indented with their display name
            // and current value.
            foreach (var line in Lines)
            {
                Console.WriteLine(Entries.TryGetValue(line, out var entry) ? $"  {line}: {entry.DisplayName} = {entry.BoxedValue}" : line);
            }
            for (string input; (input = Console.ReadLine()) != null;)
            {
                var words = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // The last three words are x, y and z, so "skull SkullOnStick 0 0 3" places it at
                // (0, 0, 3); a line of fewer than four words gives the origin.
                var at = words.Length < 4 ? default : new Vector3(float.Parse(words[^3]), float.Parse(words[^2]), float.Parse(words[^1]));
                switch (words.FirstOrDefault())
                {
                    case "player":
                        // The player is created on the first command and only moved after that.
                        LocalPlayer.GameObject ??= new GameObject("Player");
                        LocalPlayer.GameObject.transform.position = at;
                        break;
                    case "skull":
                        new GameObject(words[1]).AddComponent<MeshRenderer>().transform.position = at;
                        break;
                    case "press":
                        // Key names are matched ignoring case, so "press p" presses P.
                        ModInputCache.Press(Enum.Parse<Preferences.EInputKey>(words[1], true));
                        break;
                    case "set":
                        // The entry is looked up by its property name and the text is converted to
                        // the entry's type, as in "set PlacePumpkins K".
                        Entries[words[1]].SetValue(words[2]);
                        break;
                }
                foreach (var renderer in UnityEngine.Object.FindObjectsOfType<MeshRenderer>())
                {
                    var children = renderer.transform.Select(child => $" + {child.name} x{child.Cast<Transform>().localScale.x}");
                    Console.WriteLine($"{renderer.name} {renderer.transform.position} {(renderer.enabled ? "shown" : "hidden")}{string.Concat(children)}");
                }
            }
        }
    }
}
