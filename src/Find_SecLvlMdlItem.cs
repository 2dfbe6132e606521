/*
 * One entry in a second-level search list: it keeps its index and label text, and on click passes
 * the index back to the owning Find_SecLvlMdlList through SetShowIndex.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class Find_SecLvlMdlItem : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_ItemLabel;

    private byte m_showIndex;
    private Find_SecLvlMdlList find_modelList = null;
    
    void Start()
    {
      GlobalFunc.SetFont(this.gameObject);
    }

    public void SetItem(byte index, string name,  Find_SecLvlMdlList find_modelList, FindFriendNameType type)
    {
        m_showIndex = index;
        m_ItemLabel.text = name;
        this.find_modelList = find_modelList;
    }

    /// <summary>
    /// Does nothing until SetItem has given it an owning list.
    /// </summary>
    private void OnChangeClickEvent(GameObject obj)
    {
        if (find_modelList != null)
        {
            find_modelList.SetShowIndex(m_showIndex);
        }
    }
}
