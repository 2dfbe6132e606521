/*
 * Runs the medal-getting page. ShowMedalGettingPage requests condition info and waits for the
 * reply. When the condition-info reply arrives, the page count is worked out and the list and tips
 * dot are initialised. A medal-info reply refreshes the list. A reward reply shows a success tip
 * and refreshes the list and tips dot, or shows a failure tip keyed by the error code.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using UnityEngine;

public class MedalUI_GettingMedal : NetMonoBehaviour
{
    [SerializeField] private MedalUI_GettingMedalList m_medalGettingList;

	/// <summary>
	/// Items per page. It divides the medal count when the page count is worked out, so it must not
	/// be 0.
	/// </summary>
	[SerializeField] private int m_nItemCount;

	[SerializeField] private GameObject m_MedalTips;

    // 数据接口
    private int m_nMaxPage;
    public int MaxPage
    {
        get { return m_nMaxPage; }
    }

    public int ItemCount
    {
        get { return m_nItemCount; }
    }

    #region MonoBehaviour

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO , OnMsg_GetGettingList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDAL, OnMsg_GetMedal);
    }

    #endregion

	private void OnMsg_GetMedal(GameMsgBase msg)
	{
		GameMsg_S2C_Medal_GetConditionReward getMsg = msg as GameMsg_S2C_Medal_GetConditionReward;

		if (getMsg != null) 
		{
			// Error code 1 means the medal was granted.
			if (getMsg.m_nErrorCode == 1) 
			{
			    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_GetMedalSuc"), null);

				m_medalGettingList.RefreshMedalGettingList();
                RefreshTipsShow();
			}
			else
			{
				// The tip key ends with the numeric code. For example, code 3 looks up
				// "Medal_GetMedalFail3".
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_GetMedalFail" + getMsg.m_nErrorCode), null);
			}
		}
	}

    private void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        m_medalGettingList.RefreshMedalGettingList();
    }

	private void OnMsg_GetGettingList(GameMsgBase msg)
	{
		InitMedalGettingList();
	}

	public void ShowMedalGettingPage()
	{
        GameMsg_C2S_GetMedalConditionInfo httpMsg = new GameMsg_C2S_GetMedalConditionInfo();

        NetworkMgr.SendMsg(httpMsg);
        // Blocks input until the condition-info reply (handled by OnMsg_GetGettingList) arrives.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GET_MEDALCONDITIONINFO);    
	}

    /// <summary>
    /// 初始化获取勋章的列表
    /// </summary>
    private void InitMedalGettingList()
    {
        // Ceiling division. For example, 10 medals at 4 per page give (10 + 3) / 4 = 3 pages, and
        // 0 medals give 0.
        m_nMaxPage = (MedalData.MedalGettingCount + ItemCount - 1) / ItemCount;

        // 更新列表
        m_medalGettingList.InitMedalGetting();

        // 获取勋章时获取提示状态
        RefreshTipsShow();
    }
    private void OnMsg_GetLibraryBaseInfo(GameMsgBase msg)
    {
        m_medalGettingList.RefreshMedalGettingList();
    }

    /// <summary>
    /// 释放获取勋章的列表Item资源
    /// </summary>
    public void ClearAllGettingResources()
    {
        m_medalGettingList.FreeResources();
    }

    /// <summary>
    /// The tips dot is visible only while at least one finished medal is waiting to be claimed.
    /// </summary>
    private void RefreshTipsShow()
    {
        m_MedalTips.SetActive(MedalData.HasFinishMedal());
    }
}
