/*
 * Fills a grid with one item per first-level friend-search choice from FriendData.m_SearchFirst
 * and reports the picked choice to friendUI_Ctrl. Awake builds the items once and hands each of
 * them this list. SetShowType is the way back: it updates the label, tells the controller and
 * fires "OnClick" on this object's PlayMaker FSM. OnTanchuPosition and OnSuoJinPosition move the
 * object between depth -5 and 0, and the former also sends "OnClick" to the other FSMs in
 * friendUI_Ctrl.m_FSMs. While enabled, Show_FriendSearchUI refreshes the label from
 * FriendData.m_searchCurrentType.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class Find_FirstLvlMdlList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid simpleGrid;
    [SerializeField]
    private UIDraggablePanel  parentPanel;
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

    private FindFriendType m_showType = FindFriendType.Max;

    public void SetShowType(FindFriendType type)
    {
        m_showType = type;
        // The type's numeric value is used as the list position, so the entry for type n is
        // expected at index n.
        m_showLabel.text = FriendData.m_SearchFirst[(byte)m_showType].m_strDesc;
        friendUI_Ctrl.SetSearchType(m_showType);

        m_fsm.SendEvent("OnClick");
    }

    void Awake()
    {
        var searchList = FriendData.m_SearchFirst;
        // The grid is built only when the list holds exactly two entries; any other count, or a
        // null list, logs an error and leaves both the grid and the label untouched.
        if (null != FriendData.m_SearchFirst && searchList.Count == 2)
        {
            // The second entry, at index 1, becomes the initial choice shown.
            var item = FriendData.m_SearchFirst[1];
            if (null != item)
            {
                m_showType = (FindFriendType)item.m_nIndex;
                m_showLabel.text = item.m_strDesc;

                if (null != m_ElemPreb && simpleGrid != null)
                {
                    var searchList3 = FriendData.m_SearchFirst;
                    var count = searchList3.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var data = searchList3[i];
                        // A null entry is logged and skipped, so the grid can end up with fewer
                        // items than the list has entries.
                        if (null != data)
                            AddModelItem(data.m_nIndex, data.m_strDesc);
                        else
                            Debug.LogError("Find_FirstLvlMdlList Awake failed.SearchItemInfo can not be null.");
                    }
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
        // The clone takes the prefab's position and rotation; a clone without a
        // Find_FirstLvlMdlItem component is destroyed and never reaches the grid.
        GameObject tmpGO = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
        if (tmpGO != null)
        {
            Find_FirstLvlMdlItem tmpComp = tmpGO.GetComponent<Find_FirstLvlMdlItem>();

            if (tmpComp != null)
            {
                simpleGrid.AddItemToGrid(tmpGO, Vector3.zero);

                tmpComp.SetItem(index, modeName, this);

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
        // This panel stays disabled until OnTanchuFinishEvent turns it back on and resets the
        // parent panel's position.
        selfPanel.enabled = false;
        Vector3 pos = gameObject.transform.localPosition;
        pos.z = -5;
        gameObject.transform.localPosition = pos;
        if(null != friendUI_Ctrl.m_FSMs)
        {
            var fsmList = friendUI_Ctrl.m_FSMs;
            var count = fsmList.Count;
            for (int i = 0; i < count; i++)
            {
                var fsm = fsmList[i];
                if (null != fsm)
                {
                    // Only other FSMs whose "bool" variable is false are sent the event.
                    if (fsm != m_fsm && !fsm.FsmVariables.FindFsmBool("bool").Value)
                        fsm.SendEvent("OnClick");//不是自己收缩
                }
                else
                {
                    Debug.LogError("Find_FirstLvlMdlList OnTanchuPosition failed.PlayMakerFSM can not be null.");
                }
            }
        }
    }
    private void OnSuoJinPosition()
    {
        Vector3 pos = gameObject.transform.localPosition;
        pos.z = 0;
        gameObject.transform.localPosition = pos;
    }

    void OnInitData()
    {
        // The current type must be a valid position in the list; a null entry at that position
        // leaves the label unchanged.
        if((byte)FriendData.m_searchCurrentType < FriendData.m_SearchFirst.Count)
        {
            var data = FriendData.m_SearchFirst[(byte)FriendData.m_searchCurrentType];
            if(null != data )
            {
                m_showLabel.text = data.m_strDesc;
            }
        }
        else
        {
            Debug.LogError("Find_FirstLvlMdlList error. Init Data error");
        }
    }

    void OnEnable()
    {
        // Added here and removed in OnDisable, so the refresh runs only while this component is
        // enabled.
        Messenger.AddListener(PrideLor.Client.Common.NetMessage.Show_FriendSearchUI, OnInitData);
    }
    void OnDisable()
    {
        Messenger.RemoveListener(PrideLor.Client.Common.NetMessage.Show_FriendSearchUI, OnInitData);
    }
}
