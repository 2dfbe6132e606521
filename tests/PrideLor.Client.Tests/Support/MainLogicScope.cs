using System;
using PrideLor.Client.Logic.Mall;
using UnityEngine;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// Runs a test with MainLogic's object as the start makes it, destroyed after it with the main
    /// player's data and the mall goods.
    /// </summary>
    public static class MainLogicScope
    {
        /// <summary>Ticks the engine for the seconds, half a second a frame.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 0.5f)
            {
                Engine.Tick(0.5f);
            }
        }

        public static void With(Action test)
        {
            GameObject go = new GameObject("MainLogic");
            go.AddComponent<MainLogic>();
            try
            {
                test();
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                MainLogic.DestroyMainPlayerData();
                MallGoodsData.DestroyData();
            }
        }
    }
}
