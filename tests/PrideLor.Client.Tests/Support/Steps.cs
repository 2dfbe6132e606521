using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>Runs a coroutine to its end.</summary>
    public static class Steps
    {
        /// <summary>Runs it with no frames in between.</summary>
        public static void Drain(IEnumerator itor)
        {
            while (itor.MoveNext())
            {
            }
        }

        /// <summary>Runs it with a frame of the engine after each step.</summary>
        public static void Ticking(IEnumerator itor)
        {
            while (itor.MoveNext())
            {
                Engine.Tick(0.033f);
            }
        }
    }
}
