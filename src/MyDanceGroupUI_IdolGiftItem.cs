/*
 * Shows one entry in the idol gift grid: an item or currency icon, the amount owned and the amount
 * currently picked for giving. A non-negative ID is an item, and three specific IDs take their
 * owned amount from the dance group's shared resources. A negative ID is a currency whose amount
 * comes from the main player's attributes. The grid sets the controller through
 * SetOverlappedItemCtrl and passes the ID to InitItem. The add button opens the controller's count
 * picker, and the confirmed count goes back to both the label and the controller.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_IdolGiftItem : OverlappedItemBase
{
    [SerializeField]
    private GlobUI_GoodsItem m_GoodsItem;
    [SerializeField]
    private UILabel m_LblAddNum; 

    private int m_ItemID;
    private UInt32 m_OwnCount;
    private MyDanceGroupUI_IdolGift m_IdolGiftCtrl;

    public override void InitItem(object data)
    {
        // Parses the grid data through its string form, so a non-numeric value makes int.Parse
        // throw.
        m_ItemID = int.Parse(data.ToString());
        InitData();
    }

    public override void RefreshItem()
    {
        InitData();
    }

    public override void DestroyItem()
    { 
        m_ItemID = 0;
        m_OwnCount = 0;
    }

    public override void SetOverlappedItemCtrl(object ctrl,UISimpleGrid grid)
    {
        m_IdolGiftCtrl = (MyDanceGroupUI_IdolGift)ctrl;
    }

    private void InitData()
    {
        if (m_GoodsItem != null)
        {
            // An ID of -n selects the Money_Type whose value is n, by taking Abs and casting to
            // byte.
            if (m_ItemID < 0)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null && player.RoleAttr != null)
                {
                    switch ((Money_Type)(byte)Mathf.Abs(m_ItemID))
                    {
                        case Money_Type.MB:
                            m_GoodsItem.InitGlobItem(ItemNumerical_Type.MCoin, 0);
                            m_OwnCount = player.RoleAttr.Pt;
                            break;
                        case Money_Type.MBbind:
                            m_GoodsItem.InitGlobItem(ItemNumerical_Type.MBCoin, 0);
                            m_OwnCount = player.RoleAttr.PtBind;
                            break;
                        case Money_Type.GoldCoin:
                            m_GoodsItem.InitGlobItem(ItemNumerical_Type.Money, 0);
                            m_OwnCount = player.RoleAttr.Money;
                            break;
                    }
                }
            }
            else
            {
                switch ((UInt32)m_ItemID)
                {
                    case 31012:
                        m_OwnCount = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupInfo.m_nResA;
                        break;
                    case 31013:
                        m_OwnCount = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupInfo.m_nResB;
                        break;
                    case 31014:
                        m_OwnCount = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyGroupInfo.m_nResC;
                        break;
                } 
                m_GoodsItem.InitGlobItem((UInt32)m_ItemID);
            }
        }

        // Runs even without m_GoodsItem, and needs the controller to be set beforehand because it
        // is used here without a null check.
        UpdateUI(m_IdolGiftCtrl.GetSelectCount(m_ItemID));
    }

    private void UpdateUI(int selectCount)
    {
        UIUtils.LabelShow(m_LblAddNum, selectCount.ToString());
    }

    private void OnClickAddBtn()
    {
        if (m_IdolGiftCtrl != null)
        {
            // The owned amount becomes the picker's upper limit and the current selection its
            // starting value; SelectItemCountFinished receives the confirmed count.
            m_IdolGiftCtrl.OpenItemUseUI(m_ItemID, (int)m_OwnCount, m_IdolGiftCtrl.GetSelectCount(m_ItemID),SelectItemCountFinished);
        }
    }

    private void SelectItemCountFinished(int selectCount)
    {
        UpdateUI(selectCount);
        m_IdolGiftCtrl.UpdateSelect(m_ItemID, selectCount);
    }
}
