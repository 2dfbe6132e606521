/*
 * Runs a friend Vit panel with a send tab and an accept tab. On start it registers server handlers
 * and requests friend contact info, and every reply reruns InitControl, which refreshes counts and
 * labels and rebuilds the grid. m_VitFriendType is the shared state: NONE while the panel is
 * closed, otherwise the open tab. It decides the title, what the All button does, which id list
 * LanternVit_FriendGrid pages through, and whether pending accepts show as an icon animation or a
 * numeric notice. Send and accept requests carry the grid's current page ids, and their results
 * refresh the grid and show failure tips.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class LanternVitControl : NetMonoBehaviour
{
    #region Inspector Parameters
    [SerializeField]
    protected LanternVit_FriendGrid m_VitFriendGird;

    [SerializeField]
    private UILabel m_LblTitle;

    [SerializeField]
    private UILabel m_LblAllBtn;
    [SerializeField]
    private UIImageButton m_BtnAll;

    [SerializeField]
    private GameObject m_GoAcceptNotice;
    [SerializeField]
    private UILabel m_LblAcceptNotice;

    [SerializeField]
    protected Transform m_VitGridInPos;
    [SerializeField]
    protected Transform m_VitGridOutPos;
    [SerializeField]
    protected float m_VitGirdToggleTime;

    [SerializeField]
    protected UICheckboxExtern m_BtnSend;

    [SerializeField]
    protected BoxCollider m_Blocking;
    #endregion

    /// <summary>
    /// Only ResetControl and RefreshState write this field; NONE means the panel is closed.
    /// </summary>
    protected ELanternVitType m_VitFriendType = ELanternVitType.LANTERN_VIT_NONE;

    /// <summary>
    /// LanternVit_FriendGrid reads this to choose which id list to page through.
    /// </summary>
    public ELanternVitType VitFriendType
    {
        get { return m_VitFriendType; }
    }
  
    
    #region UIControll: Unity Callback& Intialize
    void Start()
    {
        OnStart();
        // The grid starts collapsed at the out scale.
        m_VitFriendGird.transform.localScale = m_VitGridOutPos.localScale;
    }

    /// <summary>
    /// Shared start-up for both variants. It registers handlers, hides the blocking collider, shows
    /// loading, resets to the closed state and asks for friend contact info, whose reply runs
    /// InitControl.
    /// </summary>
    protected void OnStart()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendContactInfoResult, OnGetFriendContactInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendResult, OnGiveVitToFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVitFromFrinedResult, OnGetVitFromFrined);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendNotice, OnGetNewVitNotice);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnUpdateFriend);
		// Accepting, being accepted and removing a friend all re-request friend info through
		// OnUpdateFriend, so InitControl runs again.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnUpdateFriend);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnUpdateFriend);

        m_Blocking.gameObject.SetActive(false);

        m_VitFriendGird.ShowLoading(true);
        ResetControl();
        GameMsg_C2S_GetFriendContactInfo getFriendInfo = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(getFriendInfo);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetFriendContactInfoResult);
    }
    #endregion
 
    #region UIControll: Funcation Callback
    /// <summary>
    /// Runs on every friend-info reply. The labels follow the current type, so on first load (NONE)
    /// the title is empty and the All button disabled. The send checkbox is then set and the grid
    /// rebuilt with a forced reset.
    /// </summary>
    public void InitControl()
    {
        m_VitFriendGird.ShowLoading(false);
        RefreshAcceptCount();
        RefreshLbls();
        m_BtnSend.CheckedInstantly = true;
        m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND,true);
    }
    #endregion
    
    #region UIControll: Send & Get Callback
    public void OnSendVit(List<uint> sendIdList)
    {
        if (sendIdList != null)
        {
            // The list is sent as given, and a waiting state is held until the give result
            // arrives.
            NetworkMgr.SendMsg(new GameMsg_C2S_GiveVitToFriend { m_SendIdList = sendIdList });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GiveVitToFriendResult);

        }
    }
    public void OnAcceptVit(List<uint> acceptIdList)
    {
        if (acceptIdList != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetVitFromFrined { m_AcceptIdList = acceptIdList });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetVitFromFrinedResult);
        }
    }
    /// <summary>
    /// Handles the unpacked give result; the private overload that takes GameMsgBase extracts the
    /// fail list and calls this one.
    /// </summary>
    public void OnGiveVitToFriendResult(List<uint> sendFailIdList)
    {
        RefreshFriendList();

        if (sendFailIdList != null && sendFailIdList.Count > 0)
        {
            int failcount = sendFailIdList.Count;
            string tips = null;
            // Several failures use the multi text with the count in the second slot, so 3 failures
            // pass 3. One failure uses the single text.
            if (failcount>1)
            {
                tips = SystemTips.GetTipsContent("LanternZone_VitSendFailMulti", new string[] { string.Empty, failcount.ToString()});
            }
            else
            {
                tips = SystemTips.GetTipsContent("LanternZone_VitSendFail");
            }
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
    public void OnGetVitFromFrined(Dictionary<uint,ushort> acceptFailIdDic)
    {
        RefreshFriendList();
        // Accepting changes the pending count, so the notice or icon animation is refreshed as
        // well.
        RefreshAcceptCount();

        if (acceptFailIdDic != null&&acceptFailIdDic.Count>0)
        {
            string tips = string.Empty;
            // Only one tip is shown, checked in this order: daily max, then max count, then no
            // Vit. If none of these codes is present, the box gets an empty string.
            if (acceptFailIdDic.ContainsValue((ushort)ApplicationSink.ApplicationFail.APPLICATION_FAIL_EXCEED_DAILY_MAX_GIVE_NUM))
            {
                tips = SystemTips.GetTipsContent("LanternZone_VitAcceptFailMax");
            }
            else if (acceptFailIdDic.ContainsValue((ushort)ApplicationSink.ApplicationFail.APPLICATION_FAIL_EXCEED_MAX_COUNT))
            {
                tips = SystemTips.GetTipsContent("LanternZone_VitAcceptFailFull");
            }
            else if (acceptFailIdDic.ContainsValue((ushort)ApplicationSink.ApplicationFail.APPLICATION_FAIL_NO_HAVE_VITAMIN))
            {
                tips = SystemTips.GetTipsContent("LanternZone_VitAcceptFailNoVit");
            }
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
    #endregion
 
    #region UIRefresh
    private void ResetControl()
    {
        // Returns the panel to closed, with the grid placed at the out position.
        m_VitFriendType = ELanternVitType.LANTERN_VIT_NONE;
        m_VitFriendGird.transform.localPosition = m_VitGridOutPos.localPosition;
    }

    protected void RefreshAcceptCount()
    {
        // AlertCount is the number of pending accepts. With the panel closed it drives the icon
        // animation, with the panel open it drives the numeric notice, and at zero both are
        // hidden.
        int acceptCount = LanternData.AlertCount;
        if (acceptCount>0)
        {
            if (m_VitFriendType == ELanternVitType.LANTERN_VIT_NONE)
            {            
                ShowVitAni(acceptCount);
                HideAcceptNotice();
            }
            else
            {
                ShowAcceptNotice(acceptCount);
                HideVitAni();
            }
        }
        else
        {
          HideAcceptNotice();
          HideVitAni();
        }
    }
  
    private void RefreshFriendList()
    {
        // Keeps the current tab, refreshes its labels and forces the grid to rebuild.
        RefreshState(m_VitFriendType);
        m_VitFriendGird.ResetFilter(m_VitFriendType,true);
    }

    protected void RefreshState(ELanternVitType type)
    {
        // Every tab change goes through here, so the title and All button always match
        // m_VitFriendType.
        m_VitFriendType = type;
        RefreshLbls();
    }

    private void RefreshLbls()
    {
        string lblTitle = string.Empty;
        string lblBtnAll = string.Empty;
        bool bAllAvaliable = false;

        // The reset value divided by 3600 fills the last slot of both titles.
        string resetTime = (LanternData.m_nGiveGetVitResetTime / 3600).ToString();
        switch (m_VitFriendType)
        {
            case ELanternVitType.LANTERN_VIT_ACCEPT:
                    // Remaining accepts are the daily max minus those already taken; with a max of
                    // 10 and 4 taken, this shows 6 of 10. At or above the max, the full title is
                    // shown instead.
                    if (LanternData.m_nDailyMaxGetVitNum > LanternData.m_nGetVitNum)
                    {
                        string maxcount = LanternData.m_nDailyMaxGetVitNum.ToString();
                        string leftcount = (LanternData.m_nDailyMaxGetVitNum - LanternData.m_nGetVitNum).ToString();
                        lblTitle = SystemTips.GetTipsContent("LanternVit_TitleAccept", new string[] { string.Empty, leftcount, maxcount, resetTime });
                }
                else
                {
                    lblTitle = SystemTips.GetTipsContent("LanternVit_TitleAcceptFull");
                }
               
                bAllAvaliable = LanternData.AlertCount > 0;
                lblBtnAll = SystemTips.GetTipsContent("LanternVit_AllAccept");
                break;
            case ELanternVitType.LANTERN_VIT_SEND:
                lblTitle = SystemTips.GetTipsContent("LanternVit_TitleSend", new string[] { string.Empty, resetTime });
                lblBtnAll = SystemTips.GetTipsContent("LanternVit_AllSend");
                // All send is enabled only while m_SendIdCount is above zero.
                bAllAvaliable = LanternData.m_SendIdCount > 0;
                break;
            // NONE leaves both labels empty and the All button disabled.
            default:
                break;
        }
        m_LblTitle.text = lblTitle;
        m_LblAllBtn.text = lblBtnAll;
        m_BtnAll.isEnabled = bAllAvaliable;
    }

    private void ShowAcceptNotice(int count)
    {
        m_LblAcceptNotice.text = count.ToString();
        m_GoAcceptNotice.SetActive(true);
    }
    private void HideAcceptNotice()
    {
        m_GoAcceptNotice.SetActive(false);
    }

    /// <summary>
    /// Empty in this class; LanternVitControlOld plays a swing animation showing the count.
    /// </summary>
    protected virtual void ShowVitAni(int count)
    {
     
    }
    protected virtual void HideVitAni()
    {

    }
    #endregion
 
    #region UIControll: UI Event Callback
    private void OnClickAll()
    {
        // ShowItems holds only the ids on the grid's current page, as RequestSearch filled it, so
        // All acts on that page alone.
        List<uint> ids = m_VitFriendGird.ShowItems;
        switch (m_VitFriendType)
        {
            case ELanternVitType.LANTERN_VIT_ACCEPT:
                GlobalFunc.SendUmengEventName("mofa_sd_get_all");
                OnAcceptVit(ids);
                break;
            case ELanternVitType.LANTERN_VIT_SEND:
                GlobalFunc.SendUmengEventName("mofa_sd_sent_all");
                OnSendVit(ids);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggles the panel. Closing turns the blocking collider off, switches to NONE and snaps the
    /// grid to the out scale. Opening turns the blocking on, selects the send tab and tweens the
    /// grid to the in scale over m_VitGirdToggleTime; targetPos holds a scale here.
    /// </summary>
    public virtual void OnClickVitIcon()
    {
        Vector3 targetPos = Vector3.zero;
        if (m_VitFriendType != ELanternVitType.LANTERN_VIT_NONE)
        {
            m_Blocking.gameObject.SetActive(false);
            RefreshState(ELanternVitType.LANTERN_VIT_NONE);
            targetPos = m_VitGridOutPos.localScale;
            m_VitFriendGird.transform.localScale = targetPos;
        }
        else
        {
            m_Blocking.gameObject.SetActive(true);
            RefreshState(ELanternVitType.LANTERN_VIT_SEND);
            targetPos = m_VitGridInPos.localScale;
            m_BtnSend.CheckedInstantly = true;
            m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND,true);
            iTween.ScaleTo(m_VitFriendGird.gameObject, targetPos, m_VitGirdToggleTime);
           
        }
         
        // The type has just changed, so the pending count moves between the icon animation and the
        // notice.
        RefreshAcceptCount();
    }

    private void OnClickShowAccept()
    {
        RefreshState(ELanternVitType.LANTERN_VIT_ACCEPT);
        // No forced reset: the grid is rebuilt only if the filter type actually changes.
        m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_ACCEPT,false);
    }

    private void OnClickShowSend()
    {
        RefreshState(ELanternVitType.LANTERN_VIT_SEND);
        m_VitFriendGird.ResetFilter(ELanternVitType.LANTERN_VIT_SEND,false);
    }

    /// <summary>
    /// Closes the panel as a second click on the icon does, so each variant puts its grid back its
    /// own way (the base by scale, LanternVitControlOld by position) and frees the blocking.
    /// </summary>
    private void OnClickClose()
    {
        if (m_VitFriendType != ELanternVitType.LANTERN_VIT_NONE)
        {
            OnClickVitIcon();
        }
    }
    #endregion

    #region NetControll: Net Callback
    private void OnGetFriendContactInfoResult(GameMsgBase Msg)
    {
        this.InitControl();
    }
    private void OnGiveVitToFriendResult(GameMsgBase msg)
    {
        GameMsg_S2C_GiveVitToFriendResult result = msg as GameMsg_S2C_GiveVitToFriendResult;
        if (result != null)
        {
            OnGiveVitToFriendResult(result.m_SendFailIdList);
        }
    }
    private void OnGetVitFromFrined(GameMsgBase msg)
    {
        GameMsg_S2C_GetVitFromFrined result = msg as GameMsg_S2C_GetVitFromFrined;
        if (result != null)
        {
            OnGetVitFromFrined(result.m_AcceptFailIdDic);
        }
    }
    private void OnGetNewVitNotice(GameMsgBase msg)
    {
        // No waiting state is started here; the reply reaches OnGetFriendContactInfoResult, which
        // reruns InitControl.
        GameMsg_C2S_GetFriendContactInfo getFriendInfo = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(getFriendInfo);
    }

    private void OnUpdateFriend(GameMsgBase msg)
    {
        GameMsg_C2S_GetFriendContactInfo getFriendInfo = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(getFriendInfo);
    }
    #endregion
}
