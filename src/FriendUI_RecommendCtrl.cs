using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;

/// <summary>
/// 推荐好友UI: the players the server recommends, in the player list rows that the friend search
/// uses (a row's options view or add the player). Showing asks for a first recommendation; the
/// refresh button asks for another, refused while its cooldown runs. The cooldown left and the
/// refreshes left are those of FriendRecommendData.
/// </summary>
public class FriendUI_RecommendCtrl : UIWnd
{
    [SerializeField]
    private PlayerUI_Ctrl m_PlayerList;
    [SerializeField]
    private UILabel m_RefreshCD;
    [SerializeField]
    private UILabel m_RefreshChance;
    // The players a recommendation asks for.
    [SerializeField]
    private int m_nRecommendCount = 10;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_friendrecommend; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecommendFriendsResult, OnGetRecommendFriends);
    }

    public override void OnShowWnd(WndData wndData)
    {
        RequestRecommend(0);
        base.OnShowWnd(wndData);
    }

    void Update()
    {
        m_RefreshCD.text = Mathf.CeilToInt(FriendRecommendData.m_fRefreshCDTime).ToString();
        m_RefreshChance.text = FriendRecommendData.m_nRefreshChance.ToString();
    }

    /// <summary>
    /// refreshType 0 is the first recommendation, 1 the refresh button's.
    /// </summary>
    private void RequestRecommend(byte refreshType)
    {
        GameMsg_C2S_GetRecommendFriends msg = new GameMsg_C2S_GetRecommendFriends();
        msg.m_nRefreshType = refreshType;
        msg.m_nRefreshCount = m_nRecommendCount;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetRecommendFriendsResult);
    }

    private void OnClickRefreshBtn()
    {
        if (FriendRecommendData.m_fRefreshCDTime > 0f)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FriendRecommend_InCD"));
            return;
        }
        RequestRecommend(1);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// An error's text is picked by its code: "FriendRecommend_Error1" for InCD.
    /// </summary>
    private void OnGetRecommendFriends(GameMsgBase msg)
    {
        GameMsg_S2C_GetRecommendFriendsResult res = msg as GameMsg_S2C_GetRecommendFriendsResult;
        if (res == null)
        {
            return;
        }
        if (res.m_nErrorType != (byte)RecommendFriendsError.RecommendFriendsError_Success)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FriendRecommend_Error" + res.m_nErrorType));
            return;
        }
        m_PlayerList.InitPlayerList(res.m_ListPlayerInfos, string.Empty);
    }
}
