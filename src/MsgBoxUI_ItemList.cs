using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

/// <summary>
/// The list of the message box's entries, one row an entry of MsgBoxData, the oldest first; a
/// tapped row brings up the option popup (open or ignore) beside it.
/// </summary>
public class MsgBoxUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private MsgBoxUI_Item m_preItem;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private MsgBoxUI_OptionList m_OptionList;

    private List<MsgBoxUI_Item> m_ListItem = new List<MsgBoxUI_Item>();

    public void InitItemList()
    {
        m_OptionList.gameObject.SetActive(false);
        List<MsgBoxInfo> infos = MsgBoxData.MsgList;
        for (int i = 0; i < infos.Count; i++)
        {
            if (i >= m_ListItem.Count)
            {
                GameObject go = (GameObject)Instantiate(m_preItem.gameObject);
                go.name = m_preItem.name + i;
                m_Grid.AddItemToGrid(go);
                m_ListItem.Add(go.GetComponent<MsgBoxUI_Item>());
            }
            m_ListItem[i].gameObject.SetActive(true);
            m_ListItem[i].InitItem(infos[i], this);
        }
        for (int i = infos.Count; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void OnClickItem(MsgBoxUI_Item item)
    {
        m_OptionList.Refresh(item.transform, item);
    }

    /// <summary>
    /// A message the player opened or ignored leaves the box.
    /// </summary>
    public void RefreshItemWhenOpen(MsgBoxInfo info, MsgBoxInfoType type)
    {
        MsgBoxData.RemoveMsg(info);
        InitItemList();
    }
}
