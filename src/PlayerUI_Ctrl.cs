/*
 * Lists players through a pool of PlayerUI_Item rows, passing each row a word to highlight. Awake
 * creates the pool, hides the shared option list and occupies m_InitCount rows before resetting
 * the cache. InitPlayerList resets the pool, fills one row per non-null player and scrolls the
 * panel back to its start.
 */
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;

public class PlayerUI_Ctrl : MonoBehaviour {

    [SerializeField] UISimpleGrid recordGrid;
    [SerializeField] UIDraggablePanel playerListDragPanel;
    [SerializeField] GameObject itemPrefab;
    [SerializeField] FriendUI_OptionList friendUI_OptionList;
    DragpanelItemCache<PlayerUI_Item> m_ItemCache;
    int m_InitCount = 20;

    void Awake()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<PlayerUI_Item>(itemPrefab, recordGrid);
        }
        friendUI_OptionList.gameObject.SetActive(false);
        if (itemPrefab != null)
        {
            // Rows are occupied up front, 20 by default, and the cache is reset before first use.
            for (int i = 0; i < m_InitCount; i++)
            {
                m_ItemCache.OccupyItem();
            }
        }
        else
        {
            Debug.LogError("ResultUI_Ctrl prefab miss");
        }
        m_ItemCache.ResetCache();
    }

    public void InitPlayerList(List<PlayerInfo> list, string wordName)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<PlayerUI_Item>(itemPrefab, recordGrid);
        }
        // Earlier rows are reset before refilling, so an empty list or a missing prefab only logs
        // an error after that reset.
        m_ItemCache.ResetCache();
        if (list.Count > 0 && itemPrefab != null)
        {
            for(int i=0; i<list.Count; i++)
            {
                PlayerInfo playerInfo = list[i];
                if(playerInfo==null)
                {
                    Debug.LogError("playerInfo can not be null.");
                    continue;
                }

                PlayerUI_Item item = m_ItemCache.OccupyItem();
                if(item!=null)
                {
                    item.Init(playerInfo,wordName,friendUI_OptionList);
                }
            }
            playerListDragPanel.ResetPosition();
        }
        else
        {
            Debug.LogError("ResultUI_Ctrl can not get player list");
        }
    }

    void OnClose()
    {
        this.gameObject.SetActive(false);
    }
}
