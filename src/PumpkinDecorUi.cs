/*
 * Holds the static Create hook that runs during SDK initialization.
 */
using SUI;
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
