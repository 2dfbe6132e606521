/*
 * Shows the dance group's idol list, reloads the idol rules text each time it is shown, and passes
 * server replies about gifts, support and handshakes on to the gift panel. OnShowUI merges the
 * server's idol dictionary with every configured idol, sorts the result and hands it to the grid,
 * and OpenGiftUI opens the gift panel for one idol. When the server pushes an idol update, the
 * matching list entry is changed in place and m_SyncIdolEvent passes the new data on; the gift
 * panel listens to that event while it is open. OnHideUI closes the gift panel, stops the rules
 * load and clears the help text before hiding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_Idol : NetMonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_IdolGift m_IdolGift;

    [SerializeField]
    private OverlappedGrid m_IdolGrid;

    [SerializeField]
    private Glob_HelpCtrl m_HelpUI;

    /// <summary>
    /// 同步偶像信息回调委托
    /// </summary>
    public event Callback<DanceGroupIdolInfo> m_SyncIdolEvent;

    /// <summary>
    /// 偶像数据
    /// </summary>
    private List<DanceGroupIdolInfo> m_IdolInfoList;

    /// <summary>
    /// Registers the four response handlers when the component starts; the three gift-related ones
    /// forward straight to m_IdolGift.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendGiftToIdolRes, OnSendGiftRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SupportIdolRes, OnSupportRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ShakeHandsRes, OnShakeHandsRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncDanceGroupIdolInfo, OnSyncIdloInfo);

    }


    /// <summary>
    /// 显示UI
    /// </summary>
    public void OnShowUI(Dictionary<byte, DanceGroupIdolInfo> idolInfoDict)
    {
        gameObject.SetActive(true);
        // Started by name so that OnHideUI can stop it with StopCoroutine("LoadRule").
        StartCoroutine(string.Intern("LoadRule"));

        if (m_IdolGift != null)
        {
            // A gift panel left open from before is closed first, which also removes its
            // sync-event subscription.
            m_IdolGift.OnHideUI();
        }

        if (m_IdolGrid != null)
        {
            if (idolInfoDict == null)
            {
                idolInfoDict = new Dictionary<byte, DanceGroupIdolInfo>();
            }


            List<CDanceGroupIdolInfo> idolInfolist = StaticData.LWStarDataMgr.GetDanceGroupIdolList;

            for (int i = 0; i < idolInfolist.Count; i++)
            {
                // Idols the server sent nothing for are added with zero favor and hearts, so the
                // grid lists every configured idol; a non-null dictionary passed in keeps these
                // added entries.
                if (!idolInfoDict.ContainsKey(idolInfolist[i].IdolID))
                {
                    idolInfoDict[idolInfolist[i].IdolID] = new DanceGroupIdolInfo() { IdolID = idolInfolist[i].IdolID, FavorValue = 0, ConsumeHeartNum = 0 };
                }
            }



            m_IdolInfoList = new List<DanceGroupIdolInfo>(idolInfoDict.Values);
            // Sorted by DanceGroupIdolInfo's default ordering; m_IdolInfoList is only rebuilt when
            // m_IdolGrid is set.
            m_IdolInfoList.Sort();
            m_IdolGrid.RefreshGrid(m_IdolInfoList, this, null);
        }
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void OnHideUI()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        if (m_IdolGift != null)
        {
            m_IdolGift.OnHideUI();
        }

        StopCoroutine("LoadRule");
        
        // Cleared so the help panel shows no stale text once the list is hidden.
        StaticData.LWStarDataMgr.DanceGroupHelpDoc = null;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开Gift面板
    /// </summary>
    /// <param name="idolData"></param>
    /// <param name="isDonateGift"></param>
    public void OpenGiftUI(bool isDonateGift, DanceGroupIdolInfo idolData)
    {
        if (m_IdolGift != null)
        {
            m_IdolGift.OnShowUI(isDonateGift, this, idolData);
        }
    }

    /// <summary>
    /// 赠送礼物的返回网络处理
    /// </summary>
    /// <param name="msg"></param>
    private void OnSendGiftRes(GameMsgBase msg)
    {
        m_IdolGift.OnSendGiftRes(msg);
    }

    /// <summary>
    /// 支持偶像的返回网络处理
    /// </summary>
    /// <param name="msg"></param>
    private void OnSupportRes(GameMsgBase msg)
    {
        m_IdolGift.OnSupportRes(msg);
    }

    /// <summary>
    /// 击掌的返回网络处理
    /// </summary>
    /// <param name="msg"></param>
    private void OnShakeHandsRes(GameMsgBase msg)
    {
        m_IdolGift.OnShakeHandsRes(msg);
    }

    /// <summary>
    /// 获取偶像信息
    /// </summary>
    /// <param name="msg"></param>
    private void OnSyncIdloInfo(GameMsgBase msg)
    {
       GameMsg_S2C_SyncDanceGroupIdolInfo rcvMsg = msg as GameMsg_S2C_SyncDanceGroupIdolInfo;
        if (rcvMsg != null)
        {
            //更新我的舞团视图
            if (m_IdolInfoList != null)
            {
                for (int i = 0; i < m_IdolInfoList.Count; i++)
                {
                    // Only the first entry with the pushed IdolID is updated, and it is updated in
                    // place, so the same object given to the grid carries the new values; an
                    // unmatched ID changes nothing here but is still raised to listeners.
                    if (m_IdolInfoList[i].IdolID == rcvMsg.m_danceGroupIdolInfo.IdolID)
                    {
                        m_IdolInfoList[i].IdolID = rcvMsg.m_danceGroupIdolInfo.IdolID;
                        m_IdolInfoList[i].FavorValue = rcvMsg.m_danceGroupIdolInfo.FavorValue;
                        m_IdolInfoList[i].AddupHeartNum = rcvMsg.m_danceGroupIdolInfo.AddupHeartNum;
                        m_IdolInfoList[i].ConsumeHeartNum = rcvMsg.m_danceGroupIdolInfo.ConsumeHeartNum;
                        break;
                    }
                }
            }

            if (m_SyncIdolEvent != null)
            {
                m_SyncIdolEvent(rcvMsg.m_danceGroupIdolInfo);
            }
        }
    }

    private IEnumerator LoadRule()
    {
        // Steps the loader's enumerator once per frame until it reports no more steps.
        IEnumerator e = new PrideLor.Client.Logic.Ress.DanceGroupIdolRulesLoader().Load(CommonValue.StaDataDir, CommonValue.StaDataWWWDir, CommonValue.InStaDataDir, CommonValue.InStaDataWWWDir, CommonValue.NetStaDataDir, "danceGroupIdolRules.txt");
        while (e.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 点击帮助按钮
    /// </summary>
    private void OnClickHelpBtn()
    {
        if (m_HelpUI != null)
        {
            m_HelpUI.gameObject.SetActive(true);
            m_HelpUI.SetHelp(SystemTips.GetTipsContent("DanceGroup_IdolHelpTitle"), StaticData.LWStarDataMgr.DanceGroupHelpDoc);
            m_HelpUI.Show();

            // After the text is set, the scroll panel under Content/Lbls/Panel is reset so the
            // help opens at its start; if that child or its UIDraggablePanel is absent, the reset
            // is skipped.
            Transform scrollTrans = m_HelpUI.transform.FindChild("Content/Lbls/Panel");
            if (scrollTrans != null)
            {
                UIDraggablePanel draggablePanel = scrollTrans.GetComponent<UIDraggablePanel>();

                if (draggablePanel != null)
                {
                    draggablePanel.ResetPosition();
                }
            }
        }
    }
}
