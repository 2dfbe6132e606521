/*
 * Handles outfit groups in the bag: shows the current group id and sends select, rename and save
 * requests to the server. While this object is enabled it listens for the "ClothGroup_SelectGroup"
 * and "ClothGroup_ChangeGroupName" messenger events. Choosing a different group sends a request
 * and waits for the result. The parameterless SelectClothGroup then refreshes the fitting view and
 * the label and sends the FSM its "OnClick" event. A player with a non-zero TransformID cannot
 * select or save a group and gets a tip instead.
 */
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using PrideLor.Client.Common;


public class ItemBag_ClothGroup : MonoBehaviour
{

    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private ItemBagControl m_ItemBagControl = null;
    [SerializeField]
    private ItemBag_ClothGroupList m_ClothGroupList = null;
    [SerializeField]
    private UILabel m_CurrentGroupID = null;

    public void InitCurrentGroup()
    {
        m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();
    }

    public void SelectClothGroup()
    {
        // The coroutine runs on the shared MainCoroutine behaviour rather than this one, so
        // deactivating this object does not stop it.
        MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagControl.Fitting.RefreshCloth());
        m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();
        m_FSM.SendEvent("OnClick");
    }

    public void RefreshClothGroupList()
    {
        m_ClothGroupList.RefreshClothGroupList();
    }

    public void SelectClothGroup(byte groupid)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null && mainPlayer.RoleAttr.TransformID != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
            return;
        }

        // Choosing the group that is already current sends nothing and only sends the FSM
        // "OnClick".
        if (groupid != ClothGroupData.m_nCurrentGroupID)
        {
            GameMsg_C2S_SelectClothGroup msg = new GameMsg_C2S_SelectClothGroup();
            msg.m_nSelectGroup = groupid;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SelectClothGroupResult);
        }
        else
        {
            m_FSM.SendEvent("OnClick");
        }
    }

    public void UpdateClothGroupName(byte groupid, string groupname)
    {
        GameMsg_C2S_UpdateClothGroupName msg = new GameMsg_C2S_UpdateClothGroupName();
        msg.m_nUpdateGroup = groupid;
        msg.m_strNewName = groupname;
        // No wait is started here; the list updates when "ClothGroup_ChangeGroupName" is
        // broadcast.
        NetworkMgr.SendMsg(msg);
    }

    private void OnClickSaveClothGroupBtn()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer == null)
        {
            Debug.LogError("ItemBag_ClothGroup OnClickSaveClothGroupBtn, PlayerBase can not be null.");
            return;
        }

        if (mainPlayer.RoleAttr != null && mainPlayer.RoleAttr.TransformID != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
            return;
        }

        // Each worn slot in the fitting view becomes a slot/item-id pair, and empty slots are left
        // out. The pairs overwrite the current group.
        Dictionary<ItemCloth_Type, CEquipItem> fittingCloths = m_ItemBagControl.Fitting.FittingCloths;
        List<ClothGroupItemInfo> clothItems = new List<ClothGroupItemInfo>();
        foreach (KeyValuePair<ItemCloth_Type, CEquipItem> pair in fittingCloths)
        {
            if (pair.Value != null)
            {
                ClothGroupItemInfo item = new ClothGroupItemInfo();
                item.m_nType = (byte)pair.Key;
                item.m_nItemID = pair.Value.ItemInfo.m_nType;
                clothItems.Add(item);
            }
        }

        GameMsg_C2S_UpdateClothGroup msg = new GameMsg_C2S_UpdateClothGroup();
        msg.m_nUpdateGroup = ClothGroupData.m_nCurrentGroupID;
        msg.m_listClothItem = clothItems;
        NetworkMgr.SendMsg(msg);

        // DONT_REQUIRE_LISTENER lets the quest broadcast go out even when nothing listens for it.
        Messenger<uint>.Broadcast("QuestFunction", (uint)EQuestFunctionID.SaveClothGroup, MessengerMode.DONT_REQUIRE_LISTENER );
    }

    private void OnClickClothGroupBtn()
    {
        m_ClothGroupList.InitClothGroupList();
    }

    /// <summary>
    /// Adding the listeners in OnEnable and removing them in OnDisable keeps a hidden panel from
    /// reacting to these events.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener("ClothGroup_SelectGroup", SelectClothGroup);
        Messenger.AddListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("ClothGroup_SelectGroup", SelectClothGroup);
        Messenger.RemoveListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
    }
}
