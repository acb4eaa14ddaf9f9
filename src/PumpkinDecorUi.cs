using SUI;
using TheForest.UI.Multiplayer;
using TMPro;
using UnityEngine;

namespace PumpkinDecor
{
    public class PumpkinDecorUi
    {
        public static void Create()
        {
        }

    }
}
