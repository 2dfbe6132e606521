/*
 * One dropdown entry in the VIP card picker: SetItemInfo labels it with the card's name and owned
 * count, and stores the card's index in the owning VIPUI_BuyCard's list. Clicking the entry passes
 * that index back through OnChangeItem.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;

public class VIPUI_CardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_lblItemText;

    private int m_nIndex = 0;
    private VIPUI_BuyCard m_UIVIPBuyCard;

    public void SetItemInfo(int nIndex, uint nItemID, VIPUI_BuyCard uiVIPBuyCard)
    {
        m_nIndex = nIndex;
        // Cleared first so a missing item or player leaves the entry blank instead of showing the
        // previous card.
        m_lblItemText.text = string.Empty;
        CItemInfo itemInfo = ItemDataMgr.GetByID(nItemID);
        if (itemInfo != null)
        {
            PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if ((player != null) && (player.RoleItem != null))
            {
                uint itemCount = player.RoleItem.GetAllItemTotalCount(nItemID);
                m_lblItemText.text = SystemTips.GetTipsContent("VIP_CardItemInfo"
                                                    , new string[] { string.Empty
                                                    , itemInfo.m_strName , itemCount.ToString() });
            }
            else
            {
                Debug.LogError("MainPlayer or RoleItem can not be null, please check it.");
            }
        }
        else
        {
            Debug.LogError("Can not find item, itemId: " + nItemID.ToString());
        }
        m_UIVIPBuyCard = uiVIPBuyCard;
    }

    private void OnClickSelf()
    {
        // Needs SetItemInfo to have run first, because m_UIVIPBuyCard is only set there.
        m_UIVIPBuyCard.OnChangeItem(m_nIndex);
    }
}
