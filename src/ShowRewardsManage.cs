/*
 * Queues window data per UIFlag and releases it one entry at a time once that window is free.
 * RegistUI adds entries. ShowUI is meant to be called repeatedly but acts only on every tenth
 * frame. On those frames it takes the last entry of each queue whose window is neither caching nor
 * showing, and either posts it to the message box or opens the window directly.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network.VIP;

namespace PrideLor.Client.Logic.Reward;

/// <summary>
/// One queued request: the window data, plus either the message box type and text, or a flag that
/// the window should open directly.
/// </summary>
class QueueInfo
{
    public object m_ObjData = null;
    public bool m_IsAddToBox = false;
    public MsgBoxInfoType m_BoxMsgType;
    public string m_ContentInBox = string.Empty;
    public FunctionType m_FunctionType;
}

/// <summary>
/// 显示奖励信息管理类
/// </summary>
public class ShowRewardMgr
{
    /// <summary>
    /// Static state shared by both methods, keyed by window flag. Keys whose lists become empty
    /// during ShowUI are removed.
    /// </summary>
    static Dictionary<UIFlag, List<QueueInfo>> m_UICacheMap = new Dictionary<UIFlag, List<QueueInfo>>();

    public static void RegistUI(UIFlag uiflag, FunctionType functionType, object wndData, bool addtoMsgBox, MsgBoxInfoType boxInfoType, string content)
    {
        if (!m_UICacheMap.ContainsKey(uiflag))
        {
            m_UICacheMap.Add(uiflag, new List<QueueInfo>());
        }
        
        QueueInfo info          = new QueueInfo();
        info.m_ObjData          = wndData;
        info.m_IsAddToBox       = addtoMsgBox;
        info.m_BoxMsgType       = boxInfoType;
        info.m_ContentInBox     = content;
        info.m_FunctionType     = functionType;

        List<QueueInfo> infoList    = m_UICacheMap[uiflag];
        bool        isInsert        = false;
        // Entries are read from the end of the list. Placing a new entry just before the first
        // entry of the same function type keeps that type in registration order: registering
        // A(type1), B(type2), C(type1) gives [B, C, A], which shows A, C, B. An entry of a new
        // type goes to the front, so it is shown after everything already queued.
        for (int i = 0; i < infoList.Count; i++)
        { 
            if(infoList[i].m_FunctionType == functionType)
            {
                infoList.Insert(i, info);
                isInsert = true;
                break;
            }
        }
        if (!isInsert)
        {
            infoList.Insert(0, info);
        }
    }

    public static void ShowUI(float elapsedTime)
    {
        if (UnityEngine.Time.frameCount % 10 == 0 && m_UICacheMap.Count > 0)
        {
            List<UIFlag>    chgList     = new List<UIFlag>();
            UIFlag          flag;
            foreach (KeyValuePair<UIFlag, List<QueueInfo>> ui in m_UICacheMap)
            {
                flag                    = ui.Key;
                List<QueueInfo> list    = ui.Value;
                int count               = list.Count;
                // At most one entry per flag is released per pass, and only while that window is
                // neither caching nor showing.
                if (count > 0 && !UIMgr.IsUICaching(flag) && !UIMgr.IsUIShowing(flag))
                {
                    QueueInfo       info    = list[count - 1];
                    if (info.m_IsAddToBox)
                    {
                        MsgBoxData.AddMsg(info.m_BoxMsgType, flag, info.m_ObjData, info.m_ContentInBox);
                    }
                    else
                    {
                        UIMgr.ShowUISync(flag, info.m_ObjData);
                    }
                    list.Remove(info);
                    if (list.Count == 0) { chgList.Add(flag); }
                    
                }
            }
            // Empty keys are removed after the foreach because changing the dictionary while
            // enumerating it throws.
            for (int i = 0; i < chgList.Count; i++)
            {
                UIFlag chgFlag    = chgList[i];
                if (m_UICacheMap.ContainsKey(chgFlag))
                {
                    if (m_UICacheMap[chgFlag].Count == 0)
                    {
                        m_UICacheMap.Remove(chgFlag);
                    }
                }
            }
        }
    }

}
