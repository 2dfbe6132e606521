using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// What the logic shares with the engine side: the main player, the NPC player, the bridge to
    /// the engine side (UnityLogic) and the scene now loaded.
    /// </summary>
    public class CommonLogicData
    {
        private static IUnityLogic s_UnityLogic;

        public static PlayerBase MainPlayer;
        public static PlayerBase NpcPlayer;
        public static bool ApplicationPause;
        public static UIFlag ReadyClosingUIFlag = UIFlag.none;

        public static IUnityLogic UnityLogic
        {
            get { return s_UnityLogic; }
        }

        public static void RegisteredUnityLogic(IUnityLogic unityLogic)
        {
            s_UnityLogic = unityLogic;
        }

        /// <summary>
        /// The main player's role id, 0 while there is no main player.
        /// </summary>
        public static uint MainPlayerID
        {
            get { return MainPlayer != null && MainPlayer.RoleAttr != null ? MainPlayer.RoleAttr.RoleID : 0; }
        }

        public static bool IsMainPlayer(uint roleID)
        {
            return roleID != 0 && roleID == MainPlayerID;
        }

        /// <summary>
        /// Whether the child with these parents is the main player's.
        /// </summary>
        public static bool IsMainChild(uint parentsID)
        {
            return IsMainPlayer(parentsID);
        }

        public static SceneBehaviourBase CurrentSceneBehaviour
        {
            get { return CSceneBehaviour.Current; }
        }

        public static Camera CurrentSceneCamera
        {
            get
            {
                SceneBehaviourBase scene = CurrentSceneBehaviour;
                return scene != null && scene.CameraControl != null ? scene.CameraControl.TargetCamera : null;
            }
        }

        public static void DestroyCommonData()
        {
            MainPlayer = null;
            NpcPlayer = null;
            ReadyClosingUIFlag = UIFlag.none;
        }
    }
}
