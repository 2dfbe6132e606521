using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// The amusement tables: scenes, VIP room styles by rank, interactions by id, the pick-up
    /// points and the fashion levels.
    /// </summary>
    public class AmusementDataInfoMgr : StaticDataMgrBase
    {
        private List<AmusementSceneData> m_SceneList = new List<AmusementSceneData>();
        private Dictionary<uint, AmusementVIPRoomStyle> m_VIPRoomStyleDic = new Dictionary<uint, AmusementVIPRoomStyle>();
        private Dictionary<byte, CAmusementInteractionInfo> m_InteractDic = new Dictionary<byte, CAmusementInteractionInfo>();
        private List<AmusementPickUpItemInfo> m_PickUpItemList = new List<AmusementPickUpItemInfo>();
        private AmusementLimitInfo m_LimitInfo = new AmusementLimitInfo();

        public List<AmusementPickUpItemInfo> AmusementPickUpItemInfo
        {
            get { return m_PickUpItemList; }
        }

        public AmusementLimitInfo LimitInfo
        {
            get { return m_LimitInfo; }
        }

        /// <summary>
        /// Tells the amusement screen to show the controls of a device (an interaction or a
        /// vehicle), or its room controls again.
        /// </summary>
        public void ChangeToDeviceUI(BehaviourUIType behaviourUIType)
        {
            Messenger<BehaviourUIType>.Broadcast("AMUSEMENT_CHANGE_TO_DEVICE_UI", behaviourUIType, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public void ChangeToRoomUI()
        {
            Messenger.Broadcast("AMUSEMENT_CHANGE_TO_ROOM_UI", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Tells the screens whether the main player rides another's vehicle.
        /// </summary>
        public void ChangeVehicleUI(bool onVehicle)
        {
            Messenger<bool>.Broadcast("VEHICLE_CHANGE_UI", onVehicle, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Shows or hides the controls of the device the main player rides.
        /// </summary>
        public void ChangeOnDeviceUI(bool show)
        {
            Messenger<bool>.Broadcast("AMUSEMENT_CHANGE_ON_DEVICE_UI", show, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Forbids (or allows again) inviting others onto the devices of the items given.
        /// </summary>
        public void ChangeDeviceInviteBtn(List<int> itemIndexes, bool forbidden)
        {
            Messenger<List<int>, bool>.Broadcast("AMUSEMENT_CHANGE_DEVICE_INVITE_BUTTON", itemIndexes, forbidden, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// Asks the amusement screen to end the main player's pose.
        /// </summary>
        public void RequestStopPose()
        {
            Messenger.Broadcast("AMUSEMENT_REQUEST_STOP_POST", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public void ShowPhotoMode(bool isShow)
        {
            Messenger<bool>.Broadcast("AMUSEMENT_SHOW_PHOTO_MODE", isShow, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public List<AmusementSceneData> GetAllAmusementSceneList()
        {
            return m_SceneList;
        }

        public AmusementSceneData GetCrossLineAmusementSceneByID(byte sceneID)
        {
            return m_SceneList.Find(scene => scene.m_bCrossLine && scene.m_SceneID == sceneID);
        }

        public AmusementSceneData GetNoCrossLineAmusementSceneByID(byte sceneID)
        {
            return m_SceneList.Find(scene => !scene.m_bCrossLine && scene.m_SceneID == sceneID);
        }

        /// <summary>
        /// A scene that needs a VIP rank; false for an unknown scene.
        /// </summary>
        public bool IsVIPRoom(byte sceneID)
        {
            AmusementSceneData scene = m_SceneList.Find(s => s.m_SceneID == sceneID);
            return scene != null && scene.m_vipRank > 0;
        }

        public AmusementVIPRoomStyle GetVIPRoomStyleInfoByID(uint vipRank)
        {
            AmusementVIPRoomStyle style = null;
            m_VIPRoomStyleDic.TryGetValue(vipRank, out style);
            return style;
        }

        public void AddInteractInfo(CAmusementInteractionInfo info)
        {
            m_InteractDic[info.ID] = info;
        }

        public CAmusementInteractionInfo GetAmusementInteractInfoByID(byte actionID)
        {
            CAmusementInteractionInfo info = null;
            m_InteractDic.TryGetValue(actionID, out info);
            return info;
        }

        public List<CAmusementInteractionInfo> GetAmusementInteractInfoListByType(AmusementInteractActionType type)
        {
            List<CAmusementInteractionInfo> list = new List<CAmusementInteractionInfo>();
            foreach (CAmusementInteractionInfo info in m_InteractDic.Values)
            {
                if (info.m_ActionType == type)
                {
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// The interactions whose ids are not in the list given.
        /// </summary>
        public List<CAmusementInteractionInfo> GetAmusementInteractInfoList(List<byte> exceptIDs)
        {
            List<CAmusementInteractionInfo> list = new List<CAmusementInteractionInfo>();
            foreach (CAmusementInteractionInfo info in m_InteractDic.Values)
            {
                if (exceptIDs == null || !exceptIDs.Contains(info.ID))
                {
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
