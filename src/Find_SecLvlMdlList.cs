/*
 * Second-level counterpart of the search-choice list. Its entries come from
 * FriendData.m_DicSearchSecondLevel under the serialized m_findNameType, and a pick reaches
 * friendUI_Ctrl.SetSearchItem as a type and an index. Awake shows entry 0 and adds one
 * Find_SecLvlMdlItem per entry; each item calls SetShowIndex when clicked, which also fires
 * "OnClick" on this object's FSM. The depth change and the closing of other FSMs work as in the
 * first-level list, and Show_FriendSearchUI restores the label from
 * FriendData.m_searchCurrentItems.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using UnityEngine;

public class Find_SecLvlMdlList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid simpleGrid;
    [SerializeField]
    private UIDraggablePanel parentPanel;
    [SerializeField]
    private UIPanel selfPanel;
    [SerializeField]
    private FriendUI_Ctrl friendUI_Ctrl;

    [SerializeField]
    private GameObject m_ElemPreb = null;
    [SerializeField]
    private UILabel m_showLabel;
    [SerializeField]
    private PlayMakerFSM m_fsm;

    /// <summary>
    /// Set in the inspector; it is the key into the second-level dictionary and into
    /// m_searchCurrentItems.
    /// </summary>
    [SerializeField]
    private FindFriendNameType m_findNameType = FindFriendNameType.Max;

    public void SetShowIndex(byte index)
    {
        // index is used as a list position, while items send back their entry's m_nIndex, so each
        // entry's m_nIndex is expected to equal its position.
        m_showLabel.text = FriendData.m_DicSearchSecondLevel[m_findNameType][index].m_strDesc;
        friendUI_Ctrl.SetSearchItem(m_findNameType, index);

        m_fsm.SendEvent("OnClick");
    }

    void Awake()
    {
        var forSearchLevelList = FriendData.m_DicSearchSecondLevel;
        // The type's numeric value is compared with the number of dictionary keys, and its entry
        // list must not be empty; otherwise only an error is logged.
        if (null != forSearchLevelList && (byte)m_findNameType < forSearchLevelList.Count && forSearchLevelList[m_findNameType].Count > 0)
        {
            var item = forSearchLevelList[m_findNameType][0];
            m_showLabel.text = item.m_strDesc;

            if (null != m_ElemPreb && simpleGrid != null)
            {
                var searchLevelList = forSearchLevelList[m_findNameType];
                foreach(var data in searchLevelList)
                {
                        AddModelItem(data.m_nIndex, data.m_strDesc);
                }
            }
        }
        else
        {
            Debug.LogError("Friend fiend mode list error.Can not initialize mode list.");
        }
    }
    private void AddModelItem(byte index,  string modeName)
    {
        // A clone lacking Find_SecLvlMdlItem is destroyed; the others are added to the grid before
        // SetItem passes them this list and the type.
        GameObject tmpGO = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
        if (tmpGO != null)
        {
            Find_SecLvlMdlItem tmpComp = tmpGO.GetComponent<Find_SecLvlMdlItem>();

            if (tmpComp != null)
            {
                simpleGrid.AddItemToGrid(tmpGO, Vector3.zero);

                tmpComp.SetItem(index, modeName, this, m_findNameType);

            }
            else
            {
                Destroy(tmpGO);
            }
        }
    }

    private void OnTanchuFinishEvent()
    {
        selfPanel.enabled = true;
        parentPanel.ResetPosition();
    }
    private void OnSuojinFinishEvent()
    {
    }
    
    private void OnTanchuPosition()
    {
        selfPanel.enabled = false;
        Vector3 pos = gameObject.transform.localPosition;
        pos.z = -5;
        gameObject.transform.localPosition = pos;
        if (null != friendUI_Ctrl.m_FSMs)
        {
            var fsmList = friendUI_Ctrl.m_FSMs;
            var count = fsmList.Count;
            for (int i = 0; i < count; i++)
            {
                var fsm = fsmList[i];
                if (null != fsm)
                {
                    // Its own FSM is skipped, and the others are only told to close when their
                    // "bool" variable is false.
                    if (fsm != m_fsm && !fsm.FsmVariables.FindFsmBool("bool").Value)
                        fsm.SendEvent("OnClick");//不是自己收缩
                }
                else
                {
                    Debug.LogError("Find_SecLvlMdlList OnTanchuPosition failed.PlayMakerFSM can not be null.");
                }
            }
        }
    }
    private void OnSuoJinPosition()
    {
        // Puts depth back to 0, undoing the -5 set when the list pops out.
        Vector3 pos = gameObject.transform.localPosition;
        pos.z = 0;
        gameObject.transform.localPosition = pos;
    }
    void OnInitData()
    {
        var forSearchLevelList = FriendData.m_DicSearchSecondLevel;
        if (null != forSearchLevelList && (byte)m_findNameType < forSearchLevelList.Count && forSearchLevelList[m_findNameType].Count > 0)
        {
            var items = FriendData.m_searchCurrentItems[(byte)m_findNameType];
            // The stored position must lie inside the list: with three entries, a stored 2 shows
            // the third one, while a stored 3 logs "data error" and keeps the old label.
            if (forSearchLevelList[m_findNameType].Count > items)
            {
                var item = forSearchLevelList[m_findNameType][items];
                m_showLabel.text = item.m_strDesc;
            }
            else
            {
                Debug.LogError("data error");
            }
        }
        else
        {
            Debug.LogError("Friend fiend mode list error.Can not initialize mode list.");
        }
    }

    void OnEnable()
    {
        Messenger.AddListener(PrideLor.Client.Common.NetMessage.Show_FriendSearchUI, OnInitData);
    }
    void OnDisable()
    {
        Messenger.RemoveListener(PrideLor.Client.Common.NetMessage.Show_FriendSearchUI, OnInitData);
    }
}
