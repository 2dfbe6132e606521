/*
 * Applies the server's cloth group replies to the static ClothGroupData. The full list reply
 * overwrites the current group ID and the group list without any error check. The select, rename
 * and update replies each carry an error string; only a null or empty one lets the change through,
 * and otherwise the string is turned into text by SystemTips and shown in an OK box while the data
 * is left alone. Select and rename broadcast a Messenger event after the data has changed, so
 * listeners read the new values, while the item update broadcasts nothing.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Keeps ClothGroupData in step with the server's cloth group replies and tells the bag's
    /// cloth group panel (ItemBag_ClothGroup) when the worn group or a group name changed.
    /// </summary>
    public class ClothGroupLogic : BaseLogic
    {
        public ClothGroupLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ClothGroupLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ClothGroupLogic(netObserver);
        }

        /// <summary>
        /// Each handler below casts with as and does nothing when the message is not of its type.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetClothGroups, OnGetClothGroups);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectClothGroupRes, OnSelectClothGroupRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateClothGroupNameRes, OnUpdateClothGroupNameRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateClothGroupRes, OnUpdateClothGroupRes);
        }

        private void OnGetClothGroups(GameMsgBase msg)
        {
            GameMsg_S2C_GetClothGroups res = msg as GameMsg_S2C_GetClothGroups;
            if (res != null)
            {
                ClothGroupData.m_nCurrentGroupID = res.m_nCurGroup;
                // The reply's own list object is stored, so later renames edit that same object in
                // place.
                ClothGroupData.m_listClothGroup = res.m_listClothGroup;
            }
        }

        private void OnSelectClothGroupRes(GameMsgBase msg)
        {
            GameMsg_S2C_SelectClothGroupRes res = msg as GameMsg_S2C_SelectClothGroupRes;
            if (res != null)
            {
                if (string.IsNullOrEmpty(res.m_strError))
                {
                    // The ID is stored before the broadcast so ClothGroup_SelectGroup listeners
                    // see the new group.
                    ClothGroupData.m_nCurrentGroupID = res.m_nSelectGroup;
                    Messenger.Broadcast("ClothGroup_SelectGroup");
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
                }
            }
        }

        private void OnUpdateClothGroupNameRes(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateClothGroupNameRes res = msg as GameMsg_S2C_UpdateClothGroupNameRes;
            if (res != null)
            {
                if (string.IsNullOrEmpty(res.m_strError))
                {
                    // Every group whose ID matches is renamed, so duplicate IDs all get the new
                    // name; an ID missing from the list renames nothing, but the event is still
                    // broadcast.
                    foreach (ClothGroupInfo info in ClothGroupData.m_listClothGroup)
                    {
                        if (info.m_nGroupID == res.m_nUpdateGroup)
                        {
                            info.m_strGroupName = res.m_strNewName;
                        }
                    }
                    Messenger.Broadcast("ClothGroup_ChangeGroupName");
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
                }
            }
        }

        private void OnUpdateClothGroupRes(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateClothGroupRes res = msg as GameMsg_S2C_UpdateClothGroupRes;
            if (res != null)
            {
                if (string.IsNullOrEmpty(res.m_strError))
                {
                    // Keyed by the group ID from the reply; that group's item list is replaced
                    // whole by the reply's list, and no event follows.
                    ClothGroupData.m_dicClothGroupItems[res.m_nUpdateGroup] = res.m_listClothInfo;
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
                }
            }
        }
    }
}
