/*
 * Drives a fixed set of material slots and a pick button. InitItemList fills and shows one slot
 * per config entry, up to the number of slots, and hides the rest. Hide hides every slot and
 * releases the pick button's item, and the same release runs when the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;

public class ClotEffectLevelUp_StuffList : MonoBehaviour
{
    [SerializeField]
    private ClotEffectLevelUp_StuffItem[] m_ArrayItem;
    [SerializeField]
    private ClothEffect_LevelUpPickBtn m_PickBtn;

    public void Hide()
    {
        for (int i = 0; i < m_ArrayItem.Length; ++i)
        {
            m_ArrayItem[i].gameObject.SetActive(false);
        }

        DestroyPickBtn();
    }

    public void InitItemList(List<ClothEffectItemConfig> itemList)
    {
        // Counts the slots filled, and the hiding loop below resumes from that count.
        int nNotEqualCount = 0;
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                // Entries past the last slot are dropped, so 5 configs with 3 slots show just 3.
                if (i < m_ArrayItem.Length)
                {
                    var item = m_ArrayItem[i];
                    item.gameObject.SetActive(true);
                    item.Init(itemList[i]);
                    item.GlobItem.InitGlobItem(itemList[i].ItemID, itemList[i].ItemCount, itemList[i].ValidTime);
                    ++nNotEqualCount;
                }
            }
        }

        // Starts from the filled count, so 2 configs in 4 slots hide slots 2 and 3, and a null
        // list hides every slot.
        for (; nNotEqualCount < m_ArrayItem.Length; ++nNotEqualCount)
        {
            m_ArrayItem[nNotEqualCount].gameObject.SetActive(false);
        }
    }

    public void InitIcon(CItemBase itemBase)
    {
        m_PickBtn.InitIcon(itemBase);
    }

    // Unity Event
    void OnDestroy()
    {
        DestroyPickBtn();
    }

    void DestroyPickBtn()
    {
        // The button may be unassigned, and both Hide and OnDestroy come through here.
        if (m_PickBtn != null)
        {
            m_PickBtn.DestroyItem();
        }
    }
}
