/*
 * Declares, through SonsSdk asset attributes, the pumpkin prefab that both Config key handlers
 * clone onto skulls.
 */
using SonsSdk.Attributes;
using UnityEngine;

namespace PumpkinDecor
{
    [AssetBundle("pumpkinbundle")]
    public static class PumpkinPrefabClass
    {
        [AssetReference("Assets/AssetPackage/PumpkinPrefab.prefab")]
        public static GameObject PumpkinPrefab { get; set; }
    }
}
