using UnityEngine;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// Missing from the first commit and written from its users (MainLogic, NewGuideData, the
    /// newcomer lesson's scene and window): the lesson's state, the place the player's model stands
    /// on; dropped when the lesson or the world is left.
    /// </summary>
    public static class NoviceTeachData
    {
        private static Transform s_PlayerTransform;

        public static void SetPlayerTransform(Transform trans)
        {
            s_PlayerTransform = trans;
        }

        public static void DestroyData()
        {
            s_PlayerTransform = null;
        }
    }
}
