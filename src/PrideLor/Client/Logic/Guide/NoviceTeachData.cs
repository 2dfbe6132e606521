using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// The look the new player tries on, shown on the main player at the place the lesson's scene
    /// gives; dropped when the lesson or the world is left. Looks are counted from 0, as the
    /// window's buttons are; the style id sent to the server is the look's index.
    /// </summary>
    public static class NoviceTeachData
    {
        public const int DefaultStyle = 0;

        private static Transform s_PlayerTransform;
        private static int s_CurStyle = DefaultStyle;

        public static void SetPlayerTransform(Transform trans)
        {
            s_PlayerTransform = trans;
        }

        /// <summary>
        /// The main player stands on the lesson's place and takes the lesson's style again, so
        /// that it plays the pose of the chosen look.
        /// </summary>
        public static void ShowPlayer(int style)
        {
            s_CurStyle = style;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player == null || s_PlayerTransform == null)
            {
                return;
            }
            player.cachedTransform.position = s_PlayerTransform.position;
            player.cachedTransform.rotation = s_PlayerTransform.rotation;
            player.CurrentStyle = PlayerStyleType.Novice;
        }

        public static byte GetStyleId(int style)
        {
            return (byte)style;
        }

        public static string GetNoviceIdleClipName(bool isBoy)
        {
            return isBoy ? "novice_idle_boy" : "novice_idle_girl";
        }

        public static string GetStylePoseClipName(PlayerBase player)
        {
            bool isBoy = player != null && player.RoleAttr != null && player.RoleAttr.IsBoy;
            return (isBoy ? "novice_pose_boy_" : "novice_pose_girl_") + (s_CurStyle + 1);
        }

        public static void DestroyData()
        {
            s_PlayerTransform = null;
            s_CurStyle = DefaultStyle;
        }
    }
}
