/*
 * Sets up the mod's config file with two keybinds and two disable toggles, and handles those keys
 * by putting pumpkin prefabs on skull objects. Init must run first, because it creates the entries
 * and links each keybind to its handler through ModInputCache. Both handlers scan every
 * MeshRenderer found in the scene and treat any object whose name contains "Skull" as a target.
 * The single handler toggles a pumpkin on the skull nearest the player, while the all handler puts
 * a fresh pumpkin on every skull. Each handler checks its disable flag through PumpkinDecor's
 * cached static values rather than reading the entries.
 */
using RedLoader;
using SonsSdk;
using SonsSdk.Attributes;
using SUI;
using TheForest.Utils;
using TMPro;
using UnityEngine;

namespace PumpkinDecor
{
    public static class Config
    {
        public static ConfigCategory Category { get; private set; }

        [SettingsUiHeader("The first key below places single pumpkins based on the closest one to the player. The second places pumpkins on all skulls. ", TextAlignmentOptions.MidlineLeft, true)]
        public static KeybindConfigEntry PlacePumpkins { get; private set; }
        public static KeybindConfigEntry PlacePumpkinsAll { get; private set; }
        public static KeybindConfigEntry PlaceMode { get; private set; }


        [SettingsUiHeader("The toggles below prevent the keybinds above from firing. Use this if you want to free up your keys.", TextAlignmentOptions.MidlineLeft, true)]

        public static ConfigEntry<bool> Disable1 { get; private set; }
        public static ConfigEntry<bool> Disable2 { get; private set; }


        /// <summary>
        /// PumpkinDecor calls this from OnInitializeMod, before the settings UI is built from this
        /// class's properties. The category must exist before any entry is created from it, and
        /// each Notify call needs its keybind entry to exist already.
        /// </summary>
        public static void Init()
        {
            Category = ConfigSystem.CreateFileCategory("PumpkinDecor", "PumpkinDecor", "PumpkinDecor.cfg");
            PlacePumpkins = Category.CreateKeybindEntry("PlacePumpkins", Preferences.EInputKey.P, "Place Single Pumpkins", "The button used to place pumpkins one at a time.");
            ModInputCache.Notify(PlacePumpkins, PlacePumpkinsMethod);
            PlacePumpkinsAll = Category.CreateKeybindEntry("PlacePumpkinsAll", Preferences.EInputKey.J, "Place Pumpkins on all Skulls", "The button used to place pumpkins on all skulls.");
            ModInputCache.Notify(PlacePumpkinsAll, PlacePumpkinsMethodAll);
            Disable1 = Category.CreateEntry<bool>("Disable1", false, "Disable Place Single Pumpkins.", "Prevents the keybind for placing single pumpkins from working.");
            Disable2 = Category.CreateEntry<bool>("Disable2", false, "Disable Place All Pumpkins.", "Prevents the keybind for placing all pumpkins from working.");
        }
        public static void PlacePumpkinsMethod()
        {
            // The flag is copied from Disable1 only in PumpkinDecor.OnGameStart, so before a game
            // starts it stays false even if the toggle is saved as true.
            if (PumpkinDecor.disable1bool == false)
            {
                GameObject playerObject = LocalPlayer.GameObject;
                // There is no local player outside a loaded game, so the key press does nothing.
                if (playerObject == null)
                {
                    return;
                }
                // Any object with "Skull" anywhere in its name counts, and by default
                // FindObjectsOfType skips objects that are inactive.
                MeshRenderer[] meshRenderers = UnityEngine.Object.FindObjectsOfType<MeshRenderer>();

                GameObject closestSkull = null;
                float closestSkullDist = float.MaxValue;

                foreach (var rendererComp in meshRenderers)
                {
                    if (rendererComp.gameObject.name.Contains("Skull"))
                    {
                        float distToPlayer = Vector3.Distance(playerObject.transform.position, rendererComp.transform.position);
                        // The strict comparison keeps the first skull found when two are equally
                        // far away. For skulls at 5 m and then 3 m, the 3 m skull wins.
                        if (distToPlayer < closestSkullDist)
                        {
                            closestSkullDist = distToPlayer;
                            closestSkull = rendererComp.gameObject;
                        }
                    }
                }

                if (closestSkull != null)
                {
                    bool hasPumpkin = false;

                    // At most one child is removed: the first one whose name contains "Pumpkin".
                    foreach (var child in closestSkull.transform)
                    {
                        var childTransform = child.Cast<Transform>();
                        if (childTransform.name.Contains("Pumpkin"))
                        {
                            hasPumpkin = true;
                            UnityEngine.Object.Destroy(childTransform.gameObject);
                            break;
                        }
                    }

                    var renderer = closestSkull.GetComponent<MeshRenderer>();

                    // Pressing the key twice on the same skull reverses itself. The first press
                    // spawns a pumpkin and hides the skull mesh, and the second press removes the
                    // pumpkin and shows the mesh again.
                    if (hasPumpkin)
                    {
                        if (renderer != null)
                        {
                            renderer.enabled = true;
                        }
                    }
                    else
                    {
                        var newPumpkin = UnityEngine.Object.Instantiate(PumpkinPrefabClass.PumpkinPrefab);
                        // Passing false keeps the prefab's local values. The world position is
                        // then moved onto the skull's pivot, and the local scale grows by 1.2, so
                        // a scale of 1 becomes 1.2.
                        newPumpkin.transform.SetParent(closestSkull.transform, false);
                        newPumpkin.transform.position = closestSkull.transform.position;
                        newPumpkin.transform.localScale *= 1.2f;

                        if (renderer != null)
                        {
                            renderer.enabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the single handler, this one does not need a local player. It always adds a
        /// pumpkin to each skull, so an existing pumpkin is replaced rather than toggled off, and
        /// it leaves each skull's renderer enabled state as it is.
        /// </summary>
        public static void PlacePumpkinsMethodAll()
        {
            if (PumpkinDecor.disable2bool == false)
            {
                MeshRenderer[] meshRenderers = UnityEngine.Object.FindObjectsOfType<MeshRenderer>();

                foreach (var rendererComp in meshRenderers)
                {
                    if (rendererComp.gameObject.name.Contains("Skull"))
                    {
                        GameObject skull = rendererComp.gameObject;

                        // Removing the first existing pumpkin before spawning a new one keeps
                        // repeated presses from stacking pumpkins on the same skull.
                        foreach (var child in skull.transform)
                        {
                            var childTransform = child.Cast<Transform>();
                            if (childTransform.name.Contains("Pumpkin"))
                            {
                                UnityEngine.Object.Destroy(childTransform.gameObject);
                                break;
                            }
                        }

                        var newPumpkin = UnityEngine.Object.Instantiate(PumpkinPrefabClass.PumpkinPrefab);
                        newPumpkin.transform.SetParent(skull.transform, false);
                        newPumpkin.transform.position = skull.transform.position;
                        newPumpkin.transform.localScale *= 1.2f;
                    }
                }
            }

        }
    }
}
