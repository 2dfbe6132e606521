/*
 * Fills one scrolling entry with a player name and an item text. When a UIAutoMoveItem sits on the
 * same object, Awake hooks its init callback so that data passed as LuckyToFlipPlayerInfo reaches
 * OnCreate. LuckyToFlip_PlayerList also calls OnCreate directly when it reuses entries.
 */
using UnityEngine;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;


public class LuckyToFlip_PlayerItem
    : DragpanelItem
{
    /// <summary>
    /// Both formats get the player name and the item name; the coin format also gets the count as a
    /// third argument.
    /// </summary>
    [SerializeField] private string m_EquipTipFormat;
    [SerializeField] private string m_CoinTipFormat;
    private Vector3 m_OriginPos = Vector3.zero; 
    [SerializeField] private UILabel m_Tip;

    CItemInfo m_ItemInfo;

    void Awake()
    {
        UIAutoMoveItem autoItem = GetComponent<UIAutoMoveItem>();
        if(null != autoItem)
        {
            // Data that is not a LuckyToFlipPlayerInfo is ignored, and the label keeps its old
            // text.
            autoItem.InitCB = delegate(object data)
                                {
                                    LuckyToFlipPlayerInfo info = data as LuckyToFlipPlayerInfo;
                                    if(null != info)
                                    {
                                        OnCreate(info.m_strPlayerName, info.m_TypeId, info.m_Num);
                                    }
                                };
        }
    }

    public void OnCreate(string playername, uint typeId, uint num)
    {
        // If the type id has no item data or no label is assigned, the label keeps its previous
        // text.
        m_ItemInfo = ItemDataMgr.GetByID(typeId);

        if(null != m_ItemInfo
            && null != m_Tip)
        {
            if(m_ItemInfo.IsEquip())
            {
                m_Tip.text = string.Format(m_EquipTipFormat, playername, m_ItemInfo.m_strName);
            }
            else
            {
                m_Tip.text = string.Format(m_CoinTipFormat, playername, m_ItemInfo.m_strName, num);
            }
        }
    }
}
