/*
 * Holds one list entry's label and index; when clicked, it passes the index as a FindFriendType to
 * the owning Find_FirstLvlMdlList through SetShowType, which works only after SetItem has supplied
 * that owner.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class Find_FirstLvlMdlItem : MonoBehaviour {

#region Inspector
    [SerializeField]
    UILabel m_ItemLabel;
#endregion
#region Internal Logic
    byte m_showIndex;
    Find_FirstLvlMdlList find_modelList;
    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
    public void SetItem(byte index,string name,Find_FirstLvlMdlList find_modelList)
    {
        m_showIndex = index;
        m_ItemLabel.text = name;
        this.find_modelList = find_modelList;
    }
    void OnChangeClickEvent(GameObject obj)
    {
        // A click before SetItem has run does nothing, because the owner reference is still null.
        if(find_modelList!=null)
        {
            find_modelList.SetShowType((FindFriendType)m_showIndex);
        }
    }

#endregion
}
