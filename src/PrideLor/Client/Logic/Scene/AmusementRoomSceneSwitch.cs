using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;

namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// The switch into an amusement room's scene, with its scene behaviour (AmusementScene, which
    /// gives the players the park's style and walk). Without a room info the room already taken in
    /// (a cat-walk room) is used.
    /// </summary>
    public class AmusementRoomSceneSwitch : SceneSwitchBase
    {
        private const string DefaultSceneName = "AmusementScene";

        private AmusementRoomInfo m_RoomInfo;

        public AmusementRoomSceneSwitch()
        {
        }

        public AmusementRoomSceneSwitch(AmusementRoomInfo roomInfo)
        {
            m_RoomInfo = roomInfo;
        }

        public override bool IsCreatingScene
        {
            set
            {
                if (value && m_RoomInfo != null)
                {
                    AmusementData.SerializeAmusementRoom(m_RoomInfo);
                }
                AmusementData.m_IsCreatingRoom = value;
            }
        }

        public override string SceneName
        {
            get
            {
                AmusementSceneData scene = StaticData.AmusementMgr.GetAllAmusementSceneList().Find(s => s.m_SceneID == AmusementData.m_SceneId);
                return scene != null && !string.IsNullOrEmpty(scene.m_SceneName) ? scene.m_SceneName : DefaultSceneName;
            }
        }

        public override IScenceType AddComponent()
        {
            return CSceneBehaviour.Current != null ? CSceneBehaviour.Current.gameObject.AddComponent<AmusementScene>() : null;
        }

        public override IEnumerator CreateScenePlayer()
        {
            IEnumerator itor = AmusementData.CreateAllAmusementPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = AmusementData.CheckAllAmusePlayerVehicle();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// The room screen first, the cat-walk room's for a cat-walk room, told which of the two it
        /// is; then what the room held when the player came in: the devices' invite types, the
        /// running events and the players' actions and poses.
        /// </summary>
        public override IEnumerator PrepareUIAndData()
        {
            UIFlag roomUI = AmusementData.m_isCatWalk ? UIFlag.ui_catwalkroom : UIFlag.ui_amusementroom;
            IEnumerator itor = UIMgr.ShowUIAsync(roomUI, AmusementData.m_isCatWalk);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIMgr.SetMainUI(roomUI);

            AmusementData.SetAllDeviceInviteType();
            if (AmusementData.m_isCatWalk)
            {
                AmusementData.DoAllCatWalkAmusementAction();
                AmusementData.DoAllCatWalkAmusementPose();
            }
            else
            {
                AmusementData.DoAllAmusementEvent();
                AmusementData.DoAllAmusementAction();
            }
        }
    }
}
