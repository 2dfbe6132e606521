/*
 * Shows what the action in a CStarShowActionInfo costs and carries out the exchange.
 * InitExchangeDetial fills numbered slots, with money first when present and then each reward
 * item, labelling owned against required amounts. It enables the exchange button only when every
 * item is held in enough quantity. The button leads through ExchangePoint, which stops when a
 * listed item is currently equipped, to a yes/no box whose callback is CheckMoney. CheckMoney
 * hands RequestRecharge and DoExchange to PayUtility.OnPayOff, and DoExchange sends
 * SendUnlockActionReq and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Mall;

public class StarShowActionExchangeUI : MonoBehaviour
{
    /// <summary>
    /// The three slot lists are indexed alike: slot i uses the i-th label, goods item and forbid
    /// sprite, and the fill code skips indexes past a list's end and null entries.
    /// </summary>
    [SerializeField]
    private List<UILabel> m_ListLabelItemCount;
    [SerializeField]
    private List<GlobUI_GoodsItem> m_ListItemRequest;
    [SerializeField]
    private List<UISprite> m_ListSpriteForbid;
    [SerializeField]
    private UIImageButton m_BtnExchange;

    /// <summary>
    /// Set by InitExchangeDetial and read along the exchange path; ClearExchangeDetial leaves it
    /// set.
    /// </summary>
    private PrideLor.Client.Data.StarShow.CStarShowActionInfo mStarShowActionInfo = null;

    public void InitExchangeDetial(PrideLor.Client.Data.StarShow.CStarShowActionInfo starShowActionInfo)
    {
        mStarShowActionInfo = starShowActionInfo;
        // Only item shortages clear this flag; a money shortage just changes its label, and
        // payment is checked later in CheckMoney.
        bool isCanExchange = true;
        PlayerBase MainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        int tempIndex = 0;
        // Money, when present, always takes slot 0 and shifts the items one slot later.
        if (starShowActionInfo.RewardMoneyType.m_nAmount > 0)
        {
            InitExchangeMoney(starShowActionInfo.RewardMoneyType.m_nCurrencyType, starShowActionInfo.RewardMoneyType.m_nAmount, tempIndex);
            tempIndex += 1;
        }
        // Null reward entries use no slot; for example, items [A, null, B] after money fill slots
        // 1 and 2.
        for (int i = 0; i < starShowActionInfo.RewardItemList.Count; i++)
        {
            CItemReward rewardItem = starShowActionInfo.RewardItemList[i];
            if (rewardItem != null)
            {
                // tempIndex keeps advancing past the end of a list, so items beyond the slot count
                // are simply not shown.
                if (tempIndex < m_ListItemRequest.Count && m_ListItemRequest[tempIndex] != null)
                {
                    m_ListItemRequest[tempIndex].gameObject.SetActive(true);
                    m_ListItemRequest[tempIndex].InitGlobItem(rewardItem.ItemId);
                }

                if (tempIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[tempIndex] != null)
                {
                    uint itemAmount = 0;
                    if (MainPlayer != null && MainPlayer.RoleItem != null)
                    {
                        itemAmount = MainPlayer.RoleItem.GetAllItemTotalCount(rewardItem.ItemId);
                    }
                    if (itemAmount >= rewardItem.Count)
                    {
                        m_ListLabelItemCount[tempIndex].text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", new string[] { string.Empty, itemAmount.ToString(), rewardItem.Count.ToString() });
                    }
                    else
                    {
                        isCanExchange = false;
                        m_ListLabelItemCount[tempIndex].text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ShopItemShort", new string[] { string.Empty, itemAmount.ToString(), rewardItem.Count.ToString() });
                    }
                }
                if (tempIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[tempIndex] != null)
                {
                    m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
                }
                tempIndex += 1;
            }
        }
        // Unused slots are hidden and their forbid sprites shown; for example, with money plus two
        // items and four slots, slot 3 is hidden and marked forbidden.
        for (int j = tempIndex; j < m_ListItemRequest.Count; j++)
        {
            m_ListItemRequest[j].gameObject.SetActive(false);
        }
        for (int j = tempIndex; j < m_ListSpriteForbid.Count; j++)
        {
            m_ListSpriteForbid[j].gameObject.SetActive(true);
        }
        m_BtnExchange.isEnabled = isCanExchange;
    }

    public void ClearExchangeDetial()
    {
        // Hides every slot, including the forbid sprites, and disables the button; labels keep
        // their last text.
        m_BtnExchange.isEnabled = false;
        for (int j = 0; j < m_ListItemRequest.Count; j++)
        {
            m_ListItemRequest[j].gameObject.SetActive(false);
        }
        for (int j = 0; j < m_ListSpriteForbid.Count; j++)
        {
            m_ListSpriteForbid[j].gameObject.SetActive(false);
        }
    }

    private void InitExchangeMoney(Money_Type type, int count, int tempIndex)
    {
        if (tempIndex < m_ListItemRequest.Count && m_ListItemRequest[tempIndex] != null)
        {
            m_ListItemRequest[tempIndex].gameObject.SetActive(true);
            // Only the three listed currency types get an icon; any other type leaves the slot
            // active without one and counts the owned amount as 0.
            if (type == PrideLor.Client.Common.Money_Type.MB)
            {
                m_ListItemRequest[tempIndex].InitMcoin(count);
            }
            else if (type == PrideLor.Client.Common.Money_Type.MBbind)
            {
                m_ListItemRequest[tempIndex].InitMbindcoin(count);
            }
            else if (type == PrideLor.Client.Common.Money_Type.GoldCoin)
            {
                m_ListItemRequest[tempIndex].InitMoney(count);
            }
        }

        if (tempIndex < m_ListLabelItemCount.Count && m_ListLabelItemCount[tempIndex] != null)
        {
            uint currentMoney = 0;
            PlayerBase MainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (MainPlayer != null && MainPlayer.RoleAttr != null)
            {
                // MB is compared against Pt, MBbind against PtBind, and GoldCoin against Money.
                if (type == PrideLor.Client.Common.Money_Type.MB)
                {
                    currentMoney = MainPlayer.RoleAttr.Pt;
                }
                else if (type == PrideLor.Client.Common.Money_Type.MBbind)
                {
                    currentMoney = MainPlayer.RoleAttr.PtBind;
                }
                else if (type == PrideLor.Client.Common.Money_Type.GoldCoin)
                {
                    currentMoney = MainPlayer.RoleAttr.Money;
                }
            }
            // uint and int compare after widening to long, so a negative count always reads as
            // enough.
            if (currentMoney >= count)
            {
                m_ListLabelItemCount[tempIndex].text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ShopItemEnough", new string[] { string.Empty, currentMoney.ToString(), count.ToString() });
            }
            else
            {
                m_ListLabelItemCount[tempIndex].text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ShopItemShort", new string[] { string.Empty, currentMoney.ToString(), count.ToString() });
            }
        }
        if (tempIndex < m_ListSpriteForbid.Count && m_ListSpriteForbid[tempIndex] != null)
        {
            m_ListSpriteForbid[tempIndex].gameObject.SetActive(false);
        }
    }

    private void OnClickCloseBtn()
    {
        ClearExchangeDetial();
        gameObject.SetActive(false);
    }

    private void OnClickExchangeBtn()
    {
        if (mStarShowActionInfo != null)
        {
            ExchangePoint();
        }
        else
        {
            Debug.Log("Exchange Item Error: Exchange Info is null!");
        }
    }

    #region Exchange_Custom_Logic
    private void ExchangePoint()
    {
        if (mStarShowActionInfo != null)
        {
            string tips = GetItemEquipTips(mStarShowActionInfo.RewardItemList);
            // A non-empty result means a reward item is currently worn, so only an OK box is shown
            // and the exchange stops there.
            if (!string.IsNullOrEmpty(tips))
            {
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
            else
            {
                // tips is null or empty at this point, so the box shows only the exchange text.
                tips = tips + GetExchangeTips(mStarShowActionInfo.RewardItemList, mStarShowActionInfo.RewardMoneyType);
                TipsBoxMgr.ShowYesNoTipsBox(tips, CheckMoney);
            }
        }
        else
        {
            Debug.LogError("mStarShowActionInfo is null,can't exchange!!!");
        }
    }

    /// <summary>
    /// Returns the tip for the first reward item whose cloth position currently holds an equip with
    /// the same item id, or null when none matches or the player's item data is missing.
    /// </summary>
    private string GetItemEquipTips(List<CItemReward> itemList)
    {
        string tempTips = null;
        CItemInfo tempItemInfo = null;
        PlayerBase MainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (MainPlayer != null && MainPlayer.RoleItem != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                CItemReward rewardItem = itemList[i];
                if (rewardItem != null)
                {
                    tempItemInfo = ItemDataMgr.GetByID(rewardItem.ItemId);
                    if (tempItemInfo != null)
                    {
                        CEquipItem equipItem = MainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)tempItemInfo.GetClothPos());
                        if (equipItem != null && equipItem.ItemInfo != null && equipItem.ItemInfo.m_nType == rewardItem.ItemId)
                        {
                            tempTips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ShopEquipItem", new string[] { string.Empty, tempItemInfo.m_strName });
                            break;
                        }
                    }
                }
            }
        }
        return tempTips;
    }

    /// <summary>
    /// Builds one Exchange_TipsInner entry per known item and appends the All_DunHao text after
    /// every entry, null or unknown ones included. Then it adds the money part if its amount is
    /// positive and wraps everything in Exchange_TipsOuter.
    /// </summary>
    private string GetExchangeTips(List<CItemReward> itemList, CRewardMoneyElem moneyElem)
    {
        System.Text.StringBuilder tips = new System.Text.StringBuilder();
        if (itemList != null)
        {
            CItemInfo tempItemInfo = null;
            CItemReward rewardItem = null;
            for (int i = 0; i < itemList.Count; i++)
            {
                rewardItem = itemList[i];
                if (rewardItem != null)
                {
                    tempItemInfo = ItemDataMgr.GetByID(rewardItem.ItemId);
                    if (tempItemInfo != null)
                    {
                        tips.Append(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Exchange_TipsInner", new string[] { string.Empty, rewardItem.Count.ToString(), tempItemInfo.m_strName }));
                    }
                }
                tips.Append(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_DunHao"));
            }
        }
        if (moneyElem.m_nAmount > 0)
        {
            tips.Append(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowUnlockAction_MoneyColorDefine", new string[] { string.Empty, moneyElem.m_nAmount.ToString(), PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(moneyElem.CurrencyTypeAssetsName) }));
        }
        return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Exchange_TipsOuter", new string[] { string.Empty, tips.ToString() });
    }

    /// <summary>
    /// Sends the request and hides the panel at once, without waiting for a reply.
    /// </summary>
    private void DoExchange(object ob)
    {
        StarShowSignInfoData.SendUnlockActionReq(mStarShowActionInfo.ActionID);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing if the player or its attributes are missing; owned funds go into PayInfo in the
    /// order Pt, Money, PtBind, the same positions GetPayInfo uses.
    /// </summary>
    private void CheckMoney()
    {
        PlayerBase MainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (MainPlayer != null && MainPlayer.RoleAttr != null)
        {
            PayInfo ownerPayInfo = new PayInfo(MainPlayer.RoleAttr.Pt, MainPlayer.RoleAttr.Money, MainPlayer.RoleAttr.PtBind);
            PayUtility.OnPayOff(GetPayInfo(mStarShowActionInfo.RewardMoneyType), ownerPayInfo, RequestRecharge, DoExchange);
        }
    }

    /// <summary>
    /// Puts the amount in the PayInfo position for its currency, so 50 GoldCoin gives (0, 50, 0);
    /// any other currency yields null.
    /// </summary>
    private PayInfo GetPayInfo(CRewardMoneyElem moneyElem)
    {
        PayInfo info = null;
        switch (moneyElem.m_nCurrencyType)
        {
            case Money_Type.MB:
                info = new PayInfo((uint)moneyElem.m_nAmount, 0, 0);
                break;
            case Money_Type.MBbind:
                info = new PayInfo(0, 0, (uint)moneyElem.m_nAmount);
                break;
            case Money_Type.GoldCoin:
                info = new PayInfo(0, (uint)moneyElem.m_nAmount, 0);
                break;
            default: break;
        }
        return info;
    }

    private void RequestRecharge()
    {
        string tipsContent = string.Empty;
        // Recharge is offered only when both the function switch and the charge setting allow it;
        // otherwise an OK box only reports the shortage.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowUnlockAction_MoneyNotEnough");
            string tipsOpen = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(tipsContent, tipsOpen, DoRecharge);
        }
        else
        {
            tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("StarShowUnlockAction_MoneyNotEnoughNoCharge");
            TipsBoxMgr.ShowOKTipsBox(tipsContent);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    #endregion
}
