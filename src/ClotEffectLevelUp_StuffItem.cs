/*
 * Fills one material row of a level-up panel. It counts how many of the configured item the main
 * player holds across all items, then shows that count against the required amount, and marks it
 * with a colour tag when the player has too few.
 */
using UnityEngine;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Logic;

public class ClotEffectLevelUp_StuffItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelOwned;
    [SerializeField]
    private UILabel m_LabelCount;
    [SerializeField]
    private GlobUI_GoodsItem m_GlobItem;

    public GlobUI_GoodsItem GlobItem { get { return m_GlobItem; } }

    public void Init(ClothEffectItemConfig itemInfo)
    {
        // Each missing prerequisite logs and returns early, so both labels keep whatever text they
        // held before.
        if (itemInfo == null)
        {
            Debug.Log("Init Cloth Effect Levelup Stuff Item Error: itemInfo is null");
            return;
        }

        if (CommonLogicData.MainPlayer == null)
        {
            Debug.Log("Init Cloth Effect Levelup Stuff Item Error: MainPlayer is null");
            return;
        }

        if (CommonLogicData.MainPlayer.RoleItem == null)
        {
            Debug.Log("Init Cloth Effect Levelup Stuff Item Error: RoleItem is null");
            return;
        }

        uint nCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(itemInfo.ItemID);
        // With enough items the owned label shows the requirement itself, so 7 held of 5 needed
        // reads 5/5, while 3 held reads 3/5 with the tagged count.
        if (nCount >= itemInfo.ItemCount)
        {
            m_LabelOwned.text = itemInfo.ItemCount.ToString();
        }
        else
        {
            m_LabelOwned.text = "[ff3300]" + nCount.ToString();
        }

        m_LabelCount.text = string.Format("/{0}", itemInfo.ItemCount);
    }
}
