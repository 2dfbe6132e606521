/*
 * Switches the client into a dance room's waiting scene by filling in SceneSwitchBase's steps.
 * When told the scene is being created, it first loads the given room info into RoomData, choosing
 * the plain or lantern serializer by the object's runtime type; any other object, null included,
 * leaves RoomData as it is. RoomData then gives the scene name, the room players and the curtain.
 * The room's scene animations replace the stage's, the Room_Scene behaviour is added through the
 * unity logic, and the room window becomes the main UI.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into a dance room's waiting scene. The room info is a room's (RoomWholeInfo) or a
    /// lantern room's (LanternRoomCompleteInfo); a null one keeps the room data already held.
    /// </summary>
    public class RoomSceneSwitch : SceneSwitchBase
    {
        private CreateRoomType m_RoomType;
        /// <summary>
        /// Kept as object because either a RoomWholeInfo or a LanternRoomCompleteInfo is accepted;
        /// it is read only through the type checks in IsCreatingScene.
        /// </summary>
        private object m_RoomInfo;

        public RoomSceneSwitch(CreateRoomType roomType, object roomInfo)
        {
            m_RoomType = roomType;
            m_RoomInfo = roomInfo;
        }

        public override bool IsCreatingScene
        {
            set
            {
                // The room is taken in when the switch begins, so the scene name is the new room's.
                if (value && m_RoomInfo is RoomWholeInfo)
                {
                    RoomData.Serialize((RoomWholeInfo)m_RoomInfo, m_RoomType);
                }
                else if (value && m_RoomInfo is LanternRoomCompleteInfo)
                {
                    RoomData.SerializeLanternRoom((LanternRoomCompleteInfo)m_RoomInfo);
                }
                // Set for both true and false, even when no room info was serialized.
                RoomData.IsCreatingRoom = value;
            }
        }

        public override string SceneName
        {
            get { return RoomData.RoomSceneName(); }
        }

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearStageSceneAnimation();
            IEnumerator itor = AnimationLoader.LoadRoomSceneAnimation();
            // Each step of the loader costs one frame here, and whatever value the loader yields
            // is dropped rather than waited on.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public override IScenceType AddComponent()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            // Null when no unity logic is set, which leaves this switch without a scene behaviour.
            return unityLogic != null ? unityLogic.AddCompent(ScenceType.Room_Scene) : null;
        }

        public override IEnumerator CreateScenePlayer()
        {
            IEnumerator itor = RoomData.CreateAllRoomPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The curtain is prepared only after every room player's creation has run to its end.
            itor = RoomData.PrepareCurtain();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public override IEnumerator PrepareUIAndData()
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_room, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Made the main UI only once the room window's async show has finished.
            UIMgr.SetMainUI(UIFlag.ui_room);
        }
    }
}
