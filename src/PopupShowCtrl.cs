/*
 * Drives two linked dropdowns for choosing a relation and a call. InitShowPop stores the sex
 * filter and rebuilds both lists. Each rebuild sorts the IDs, makes the first one current when the
 * popup exists, and maps every ID to its display name, with ID 0 shown as the all-relations entry.
 * Changing the relation rebuilds the call list, while changing the call only stores it.
 */
using PrideLor.Client.Logic.Friend;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;


public class PopupShowCtrl : MonoBehaviour
{
    [SerializeField]
    PopListPanel m_RelationsPop;
    [SerializeField]
    PopListPanel m_CallsPop;

    /// <summary>
    /// Current selections, reset by each list rebuild to the first sorted ID when the popup exists
    /// and the list is not empty.
    /// </summary>
    ushort m_CurRelationID;
    ushort m_CurCallID;
    Sex_Type m_CurSexType;

    public ushort CurRelationID
    {
        get { return m_CurRelationID; }
    }

    public ushort CurCallID
    {
        get { return m_CurCallID; }
    }

    public Sex_Type CurSexType
    {
        get {return m_CurSexType;}
        set {m_CurSexType=value;}
    }



    public void InitShowPop(Sex_Type sexType)
    {       
        m_CurSexType = sexType;

        InitSelectRelation();
        InitSelectCall();
    }

    void RefreshRelationPop()
    {
        // The relation is derived from the current call, and the relation list is rebuilt only
        // when that relation differs.
        ushort relationID = FriendCircleData.GetRelationByCall(m_CurCallID);
        if (relationID != m_CurRelationID)
        {
            m_CurRelationID = relationID;
            InitSelectRelation();
        }
    }

    void RefreshCallPop()
    {
        InitSelectCall();
    }

    void InitSelectRelation()
    {
        if (m_RelationsPop != null)
        {
            m_RelationsPop.OptionDic = GetRelationsOptionsStrList();
        }
    }

    public Dictionary<int, string> GetRelationsOptionsStrList()
    {
        Dictionary<int, string> dicAllItems = new Dictionary<int, string>();

        List<ushort> tempCallList = FriendCircleData.AllRelation;
        if (tempCallList == null)
        {
            return null;
        }
        tempCallList.Sort(new SortComparer<ushort>(new GetComparable<ushort>[] { SortByRelationID }, new bool[] { false }));
        if (m_RelationsPop != null)
        {
            if (tempCallList.Count > 0)
            {
                m_CurRelationID = tempCallList[0];
                // CurIndex is set to the ID itself, not a position, matching the dictionary keys.
                m_RelationsPop.CurIndex = m_CurRelationID;
            }
        }

        string tempValue = null;
        for (int i = 0; i < tempCallList.Count; i++)
        {
            // ID 0 shows the all-relations tip and other IDs show their relation name; a repeated
            // ID would make Add throw.
            if (tempCallList[i] == 0)
            {
                tempValue = SystemTips.GetTipsContent("FriendCircle_ALlRelation");
            }
            else
            {
                tempValue = FriendCircleData.GetRelationName(tempCallList[i]);
            }
            dicAllItems.Add(tempCallList[i], tempValue);
        }

        return dicAllItems;
    }

    private System.IComparable SortByRelationID(ushort relationID)
    {
        return relationID;
    }

    void OnChangeRelationType(object index)
    {
        // The popup passes the selected key boxed as an int. A new relation rebuilds the call
        // list, which also resets the current call.
        int relationID = (int)index;
        if (m_CurRelationID != (ushort)relationID)
        {
            m_CurRelationID = (ushort)relationID;
            RefreshCallPop();
        }
    }

    void InitSelectCall()
    {
        if (m_CallsPop != null)
        {
            m_CallsPop.OptionDic = GetCallOptionsStrList();
        }
    }

    public Dictionary<int, string> GetCallOptionsStrList()
    {
        Dictionary<int, string> dicAllItems = new Dictionary<int, string>();
        List<ushort> tempfinalCallList = new List<ushort>();
        List<ushort> tempCallList=new List<ushort>();
        tempCallList = FriendCircleData.GetCallsBayRelation(m_CurRelationID);
        // With a sex set, a call is kept when its sex matches or is None. For example, with
        // Female, calls tagged Female or None stay and Male ones drop. With sex None, every call
        // of the relation is kept.
        if (m_CurSexType != Sex_Type.None)
        {
            for (int i = 0; i < tempCallList.Count; i++)
            {
                Sex_Type sex = FriendCircleData.GetSexByCall(tempCallList[i]);
                if (sex == m_CurSexType || sex == Sex_Type.None)
                {
                    tempfinalCallList.Add(tempCallList[i]);
                }
            }
        }
        else
        {
            tempfinalCallList = tempCallList;
        }
        if (tempfinalCallList != null)
        {
            tempfinalCallList.Sort(new SortComparer<ushort>(new GetComparable<ushort>[] { SortByCallID }, new bool[] { false }));
            if (m_CallsPop != null)
            {
                if (tempfinalCallList.Count > 0)
                {
                    // The first call after sorting becomes current, so the value sent on confirm
                    // defaults to it until another is picked.
                    m_CurCallID = tempfinalCallList[0];
                    m_CallsPop.CurIndex = m_CurCallID;
                }
            }
                string tempValue = null;
                for (int i = 0; i < tempfinalCallList.Count; i++)
                {
                    if (tempfinalCallList[i] == 0)
                    {
                        tempValue = SystemTips.GetTipsContent("FriendCircle_ALlRelation");
                    }
                    else
                    {
                        tempValue = FriendCircleData.GetCallName(tempfinalCallList[i]);
                    }
                    dicAllItems.Add(tempfinalCallList[i], tempValue);
                }             
        }

        return dicAllItems;
    }
    private System.IComparable SortByCallID(ushort callID)
    {
        return callID;
    }

    void OnChangeCallType(object index)
    {
        int callID = (int)index;
        // Only the pick is stored; the relation list is not changed.
        m_CurCallID = (ushort)callID;
    }
}
