/*
 * Fills an exchange detail panel with the item's description and the item itself. Cost slots are
 * filled in a fixed order: MB, bound MB, gold coin, each required item, then dance-group
 * contribution. Each slot shows the amount owned against the amount required. A shortage of a
 * required item or of contribution disables the exchange button, as does an item already owned; a
 * currency shortage does not. Pressing exchange first refuses if a required item is currently
 * equipped. Otherwise it asks for confirmation, checks currency through PayUtility, and sends the
 * message for the current mall type or calls ConfirmExchangeCB. InitExchangeDetial must run before
 * exchanging, since it stores the info and index used later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;


public class ShopExchangeDetial : MonoBehaviour
{
    #region Variable

    [SerializeField]
    private UILabel m_LabelItemInfo;
    /// <summary>
    /// Parallel to m_ListItemRequest and m_ListSpriteForbid; all three lists are indexed by the
    /// same slot number.
    /// </summary>
    [SerializeField]
    private List<UILabel> m_ListLabelItemCount;
    [SerializeField]
    private GlobUI_GoodsItem m_ItemExchange;
    [SerializeField]
    private List<GlobUI_GoodsItem> m_ListItemRequest;
    /// <summary>
    /// The sprite is hidden for a filled slot and shown for an unused one.
    /// </summary>
    [SerializeField]
    private List<UISprite> m_ListSpriteForbid;
    [SerializeField]
    private UIImageButton m_BtnExchange;
    [SerializeField]
    private GameObject m_GoTips;
    [SerializeField]
    private UILabel m_LblLimit;

    /// <summary>
    /// Copied from the exchange info in InitExchangeDetial and sent as m_nIndex in the exchange
    /// request.
    /// </summary>
    private uint m_nExchangeIndex = 0;
    private MallExchangeInfoBase m_ExchangeInfo = null;
    /// <summary>
    /// Chooses which network message DoExchange sends.
    /// </summary>
    private MallType m_CurMallType;
    private Callback m_OnCloseCB = null;

    #endregion

    #region Property

    /// <summary>
    /// Called with the exchange index only for mall types other than DanceGroupMall, LanternMall
    /// and StarShow; if it is null, nothing is sent.
    /// </summary>
    public Callback<uint> ConfirmExchangeCB { get; set; }

    #endregion 

    #region Public_Func
    /// <summary>
    /// 设置关闭回调
    /// </summary>
    public void SetOnClose(Callback onCloseCB)
    {
        m_OnCloseCB = onCloseCB;
    }

    /// <summary>
    /// 点击舞社兑换道具详细信息按钮展示详细信息
    /// </summary>
    public void InitExchangeDetial(MallExchangeInfoBase exchangeInfo, uint requestContribution, MallType mallType, string limit)
    {
        // Starts enabled and is turned off by a short item, short contribution, or an item already
        // owned; currency amounts never change it.
        bool isEnabled = true;
        PlayerBase player = CommonLogicData.MainPlayer;

        m_ExchangeInfo = exchangeInfo;
        m_nExchangeIndex = exchangeInfo.m_nIndex;
        m_CurMallType = mallType;

        //物品信息详细描述
        CItemInfo itemInfo = ItemDataMgr.GetByID(exchangeInfo.m_ExchangeItem.m_nItemID);
        if (null != itemInfo)
        {
            m_LabelItemInfo.text = itemInfo.m_strIntro;
        }

        //需要兑换的物品
        m_ItemExchange.gameObject.SetActive(true);
        m_ItemExchange.InitGlobItem(exchangeInfo.m_ExchangeItem.m_nItemID, exchangeInfo.m_ExchangeItem.m_nCount, exchangeInfo.m_ExchangeItem.m_nMatune);

        // Next free slot, shared by every cost. Example: 100 gold coin, two required items and 50
        // contribution fill slots 0, 1, 2 and 3. From slot 4 on, slots are hidden and forbid
        // sprites shown.
        int tempIndex = 0;

        //需要的象素币数量
        if (exchangeInfo.m_nMBCount > 0)
        {
            InitExchangeMoney(Money_Type.MB, exchangeInfo.m_nMBCount, tempIndex);
            tempIndex++;
        }

        //需要的绑定象素币数量
        if (exchangeInfo.m_nBindMBCount > 0)
        {
            InitExchangeMoney(Money_Type.MBbind, exchangeInfo.m_nBindMBCount, tempIndex);
            tempIndex++;
        }

        //需要的金币数量
        if (exchangeInfo.m_nGoldCoin > 0)
        {
            InitExchangeMoney(Money_Type.GoldCoin, exchangeInfo.m_nGoldCoin, tempIndex);
            tempIndex++;
        }

        for (int i = 0; i < exchangeInfo.m_ListRequestItem.Count; i++)
        {
            RewardItemElem reqItemInfo = exchangeInfo.m_ListRequestItem[i];
            // A null entry does not take a slot, so the next cost moves up.
            if (null != reqItemInfo)
            {
                // Each of the three lists is checked on its own, so a list shorter than the slot
                // count silently skips that part of the slot.
                if (tempIndex < m_ListItemRequest.Count && null != m_ListItemRequest[tempIndex])
                {
                    m_ListItemRequest[tempIndex].gameObject.SetActive(true);
                    m_ListItemRequest[tempIndex].InitGlobItem(exchangeInfo.m_ListRequestItem[i].m_nItemID);
                }

                if (tempIndex < m_ListLabelItemCount.Count && null != m_ListLabelItemCount[tempIndex])
                {
                    uint tempTotalCount = 0;
                    if ((null != player) && (null != player.RoleItem))
                    {
                        tempTotalCount = player.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID);
                    }

                    if (tempTotalCount >= exchangeInfo.m_ListRequestItem[i].m_nCount)
                    {
                        // Index 0 of the tip arguments is an empty string; owned comes second and
                        // required third, in both the enough and short tips.
                        m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", new string[] { "", tempTotalCount.ToString(), exchangeInfo.m_ListRequestItem[i].m_nCount.ToString() });
                    }
                    else
                    {
                        isEnabled = false;
                        m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort", new string[] { "", tempTotalCount.ToString(), exchangeInfo.m_ListRequestItem[i].m_nCount.ToString() });
                    }
                }

                if (tempIndex < m_ListSpriteForbid.Count && null != m_ListSpriteForbid[tempIndex])
                {
                    m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
                }

                tempIndex++;
            }
        }

        //舞社贡献
        if (requestContribution > 0)
        {
            if (tempIndex < m_ListItemRequest.Count && null != m_ListItemRequest[tempIndex])
            {
                m_ListItemRequest[tempIndex].gameObject.SetActive(true);
                m_ListItemRequest[tempIndex].InitGlobItem(ItemNumerical_Type.Contribution, (int)requestContribution);
            }

            if (tempIndex < m_ListLabelItemCount.Count && null != m_ListLabelItemCount[tempIndex])
            {
                // Contribution is compared with MyDanceGroupData.m_MyContribution, not with
                // anything held by the player object.
                uint tempTotalCount = MyDanceGroupData.m_MyContribution;

                if (tempTotalCount >= requestContribution)
                {
                    m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", new string[] { "", tempTotalCount.ToString(), requestContribution.ToString() });
                }
                else
                {
                    isEnabled = false;
                    m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort", new string[] { "", tempTotalCount.ToString(), requestContribution.ToString() });
                }
            }

            if (tempIndex < m_ListSpriteForbid.Count && null != m_ListSpriteForbid[tempIndex])
            {
                m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
            }

            tempIndex++;
        }

        // Hides the remaining slots, but their count labels keep whatever text they had before.
        for (int i = tempIndex; i < m_ListItemRequest.Count; i++)
        {
            m_ListItemRequest[i].gameObject.SetActive(false);
        }

        for (int i = tempIndex; i < m_ListSpriteForbid.Count; i++)
        {
            m_ListSpriteForbid[i].gameObject.SetActive(true);
        }

        // Shrinks the tips object almost to nothing, then grows it back to full size after 0.3 s
        // over 0.5 s with an easeOutBack overshoot.
        m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        Hashtable table = new Hashtable();
        table["delay"] = 0.3f;
        table["time"] = 0.5f;
        table["easetype"] = iTween.EaseType.easeOutBack;
        table["x"] = 1;
        table["y"] = 1;
        iTween.ScaleTo(m_GoTips, table);

        if (exchangeInfo.AlreadyHave)
        {
            isEnabled = false;
        }
        m_BtnExchange.isEnabled = isEnabled;
        UIUtils.LabelShow(m_LblLimit, limit);
    }

    /// <summary>
    /// 清除兑换详细信息
    /// </summary>
    public void ClearExchangeDetial()
    {
        // Resets the panel to empty with the button disabled. Count labels are not cleared, and
        // the stored exchange info and index stay as they were.
        m_LabelItemInfo.text = "";
        m_BtnExchange.isEnabled = false;
        m_ItemExchange.gameObject.SetActive(false);

        for (int i = 0; i < m_ListItemRequest.Count; i++)
        {
            m_ListItemRequest[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_ListSpriteForbid.Count; i++)
        {
            m_ListSpriteForbid[i].gameObject.SetActive(false);
        }

        m_GoTips.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
    }

    #endregion

    #region Private_Func
    /// <summary>
    /// 初始化兑换的货币
    /// </summary>
    private void InitExchangeMoney(Money_Type type, uint count, int tempIndex)
    {
        // Each cost type is drawn with its own init method; unsigned amounts are cast to int for
        // display.
        if (tempIndex < m_ListItemRequest.Count && null != m_ListItemRequest[tempIndex])
        {
            m_ListItemRequest[tempIndex].gameObject.SetActive(true);
            if (type == Money_Type.MB)
            {
                m_ListItemRequest[tempIndex].InitMcoin((int)count);
            }
            else if (type == Money_Type.MBbind)
            {
                m_ListItemRequest[tempIndex].InitMbindcoin((int)count);
            }
            else if (type == Money_Type.GoldCoin)
            {
                m_ListItemRequest[tempIndex].InitMoney((int)count);
            }
        }

        if (tempIndex < m_ListLabelItemCount.Count && null != m_ListLabelItemCount[tempIndex])
        {
            // Stays 0 when there is no player or attributes, so any cost above zero then shows as
            // short.
            uint tempTotalCount = 0;
            PlayerBase player = CommonLogicData.MainPlayer;
            if ((null != player) && (null != player.RoleAttr))
            {
                if (type == Money_Type.MB)
                {
                    tempTotalCount = player.RoleAttr.Pt;
                }
                else if (type == Money_Type.MBbind)
                {
                    tempTotalCount = player.RoleAttr.PtBind;
                }
                else if (type == Money_Type.GoldCoin)
                {
                    tempTotalCount = player.RoleAttr.Money;
                }
            }

            if (tempTotalCount >= count)
            {
                m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", new string[] { "", tempTotalCount.ToString(), count.ToString() });
            }
            else
            {
                m_ListLabelItemCount[tempIndex].text = SystemTips.GetTipsContent("DanceGroup_ShopItemShort", new string[] { "", tempTotalCount.ToString(), count.ToString() });
            }
        }

        if (tempIndex < m_ListSpriteForbid.Count && null != m_ListSpriteForbid[tempIndex])
        {
            m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击关闭当前详细信息按钮
    /// </summary>
    void OnClickCloseBtn()
    {
        // The close callback runs before the panel is cleared and hidden.
        if (m_OnCloseCB != null)
        {
            m_OnCloseCB();
        }

        ClearExchangeDetial();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击兑换道具按钮
    /// </summary>
    void OnClickExchangeBtn()
    {
        if (null != m_ExchangeInfo)
        {
            ExchangePoint();
        }
        else
        {
            Debug.Log("Exchange Item Error: Exchange Info is null!");
        }
    }

    /// <summary>
    /// 兑换点数操作
    /// </summary>
    private void ExchangePoint()
    {
        // A non-empty equip tip stops the exchange with an OK box only. Otherwise the confirmation
        // text is built, and confirming runs CheckMoney.
        if (null != m_ExchangeInfo)
        {
            string tips = GetItemEquipTips(m_ExchangeInfo.m_ListRequestItem);
            if (!string.IsNullOrEmpty(tips))
            {
                TipsBoxMgr.ShowOKTipsBox(tips);
                return;
            }

            // tips is null or empty here, so the concatenation yields just the exchange text.
            tips += GlobalFunc.GetExchangeTips(m_ExchangeInfo.m_ListRequestItem, m_ExchangeInfo.m_nGoldCoin, m_ExchangeInfo.m_nMBCount, m_ExchangeInfo.m_nBindMBCount);            
            TipsBoxMgr.ShowYesNoTipsBox(tips, CheckMoney);
        }
        else
        {
            Debug.LogError("DanceGroup_ShopExchangeDetial ExchangePoint m_ExchangeInfo is null.");
        }
    }

    /// <summary>
    /// Returns the tip for the first required item that is equipped in that item's clothing slot,
    /// matched by comparing the equipped item's m_nType with the item ID. Returns null if none is
    /// equipped, the list is empty, or there is no player.
    /// </summary>
    private string GetItemEquipTips(List<RewardItemElem> itemList)
    {
        string tips = null;
        CItemInfo itemInfo = null;
        for (int i = 0; i < itemList.Count; i++)
        {
            RewardItemElem itemInof = itemList[i];
            if (null != itemInof)
            {
                itemInfo = ItemDataMgr.GetByID(itemInof.m_nItemID);
                if (null != itemInfo)
                {
                    PlayerBase player = CommonLogicData.MainPlayer;
                    if ((null != player) && (null != player.RoleItem))
                    {
                        CEquipItem equip = player.RoleItem.GetCurrentEquip((ItemCloth_Type)itemInfo.GetClothPos());
                        if ((null != equip) && (null != equip.ItemInfo) && equip.ItemInfo.m_nType == itemInof.m_nItemID)
                        {
                            tips = SystemTips.GetTipsContent("DanceGroup_ShopEquipItem", new string[] { "", itemInfo.m_strName });
                            break;
                        }
                    }
                }
            }
        }
        return tips;
    }

    /// <summary>
    /// The argument is ignored. Only the StarShow request starts waiting for its reply message.
    /// </summary>
    void DoExchange(object ob)
    {
        // 发协议兑换point对应的道具
        if (m_CurMallType == MallType.DanceGroupMall)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_DanceGroupShopExchange() { m_nIndex = m_nExchangeIndex });
        }
        else if (m_CurMallType == MallType.LanternMall)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_ExchangeLanternItem() { m_nIndex = m_nExchangeIndex});
        }
        else if (m_CurMallType == MallType.StarShow)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_StarShow_ExchangeItem() { m_nIndex = m_nExchangeIndex });
            MsgWaitMgr.StartWaiting(GameMsgType.S2C_StarShow_Exchange_Item_Succeed);
        }
        else if (ConfirmExchangeCB != null)
        {
            ConfirmExchangeCB(m_nExchangeIndex);
        }
    }

    /// <summary>
    /// 检测货币充足性
    /// </summary>
    private void CheckMoney()
    {
        // Does nothing if there is no player or attributes. PayInfo takes MB, gold coin and bound
        // MB in that order. The cost and the player's balances go to PayUtility.OnPayOff together
        // with RequestRecharge and DoExchange.
        PlayerBase player = CommonLogicData.MainPlayer;
        if ((null != player) && (null != player.RoleAttr))
        {
            // 扣费方
            PayInfo subtract = new PayInfo(m_ExchangeInfo.m_nMBCount, m_ExchangeInfo.m_nGoldCoin, m_ExchangeInfo.m_nBindMBCount); 
            // 付费方
            PayInfo supplyment = new PayInfo(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);
            PayUtility.OnPayOff(subtract, supplyment, RequestRecharge, DoExchange);
        }
    }

    /// <summary>
    /// When recharge is switched on and charging is open, a yes/no box offers a recharge through
    /// DoRecharge. Otherwise only an OK box about missing money is shown.
    /// </summary>
    private void RequestRecharge()
    {
        string rightTips = string.Empty;
        if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            rightTips = SystemTips.GetTipsContent("DanceGroupShop_NotEnoughMB");
            string leftTips = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(rightTips, leftTips,  DoRecharge);
        }
        else
        {
			rightTips = SystemTips.GetTipsContent("DanceGroupShop_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(rightTips);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    #endregion

}
