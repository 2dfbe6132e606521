/*
 * Invite panel, panel 2. It lists candidate players in an OverlappedGrid and holds at most one
 * selected player. InitUI reads StarMentorInviteData for the player type, the title and the grid
 * rows, and shows the refresh button only for the Mentor type. Grid rows call back into
 * OnCheckPlayer and IsChecked. The confirm button is enabled only while a player is selected.
 * Confirm sends the choice when the role id is nonzero and then closes. Refresh asks for
 * confirmation when there is a cost, and a mentor-list message repopulates the grid.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarMentor;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class UIStarMentorInvite : UIBaseBehavior
{
	public override int ID
	{
		get
		{
			return 2;
		}
	}

	[SerializeField]
	private UILabel m_LblTitle;

	[SerializeField]
	private OverlappedGrid m_Grid;

	[SerializeField]
	private UIImageButton m_Confirm;

	[SerializeField]
	private GameObject m_GoFree;

	[SerializeField]
	private GameObject m_GoRefresh;

	private IStarMentorPlayer m_SelectedPlayer;

	[SerializeField]
	private string m_CostString = "Goods_Mcoin";

	public override void InitUI(object initData)
	{
		base.InitUI(initData);

		StarMentorInviteData data = initData as StarMentorInviteData;
		if (data != null)
		{
		    m_PlayerType = data.PlayerType;
			// The title key ends with the player type's integer value. For example, a type whose
			// value is 1 reads the tip "StarMentor_IniviteTitle_1".
			UIUtils.LabelShow(m_LblTitle, SystemTips.GetTipsContent("StarMentor_IniviteTitle_" + (int)m_PlayerType));
            UIUtils.SetActive(m_GoRefresh, m_PlayerType == StarMentorPlayerPos.Mentor);

			IStarMentorPlayer[] players = data.Players;
			if (m_Grid != null)
				m_Grid.RefreshGrid(players, this, null);

			RefreshFreeTag();
			RefreshConfirmButton();
		}
		else
		{
			// Without init data, the panel closes itself straight away.
			CloseUI();
			Debug.LogError("UIStarMentorInvite.InitUI data can not be null");
		}
	}

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MentorList, OnGetMentorList);
	}

	internal void OnCheckPlayer(IStarMentorPlayer player, bool isCheck)
	{
		if (isCheck)
		{
			// Checking a player replaces any earlier choice, which keeps the selection single.
			m_SelectedPlayer = player;
		}
		else 
		{
			// Unchecking a player who is not the current selection leaves the selection as it is.
			if (m_SelectedPlayer == player)
			{
				m_SelectedPlayer = null;
			}
		}

		// RefreshState lets the rows re-read IsChecked, so the previously checked row loses its
		// mark.
		if (m_Grid != null)
			m_Grid.RefreshState();

		RefreshConfirmButton();
	}

	internal bool IsChecked(IStarMentorPlayer m_Player)
	{
		return m_SelectedPlayer == m_Player;
	}

	private void RefreshConfirmButton()
	{
		UIUtils.SetButtonEnable(m_Confirm, m_SelectedPlayer != null);
	}

	private void RefreshFreeTag()
	{
		UIUtils.SetActive(m_GoFree, StarMentorData.IsFree);
	}

    /// <summary>
    /// Holds Max until InitUI copies the type from the init data.
    /// </summary>
    private StarMentorPlayerPos m_PlayerType = StarMentorPlayerPos.Max;

	private void OnClickConfirm()
	{
		// With no selection the id is 0, so no message is sent, but the panel still closes.
		uint playerID = m_SelectedPlayer != null ? m_SelectedPlayer.RoleID : 0;
		if (playerID > 0)
		{
			StarMentorMsgSender.Instance.ChooseInvite(m_PlayerType, playerID);
		}
		CloseUI();
	}

	/// <summary>
	/// 点击刷新按钮的处理
	/// </summary>
	private void OnClickRefresh()
	{
		//提示消费
		int cost = StarMentorData.Cost;

		if (cost > 0)
		{
			// The prompt shows the cost and the currency name. Answering yes calls RefreshMentor
			// directly.
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("StarMentor_RefreshConfirm", new object[] {cost, SystemTips.GetTipsContent(m_CostString)}), StarMentorMsgSender.Instance.RefreshMentor, null);
		}
		else
		{
			//直接刷新
			StarMentorMsgSender.Instance.RefreshMentor();
		}
    }

	private void OnClickClose()
	{
		CloseUI();
	}

	private void CloseUI()
	{
		// The selection is cleared on every close, so reopening starts with nothing checked.
		m_SelectedPlayer = null;
		UIBaseMgr.HideUI(BelongFlag, ID);
	}

	private void OnGetMentorList(GameMsgBase Msg)
	{
		var msg = Msg as GameMsg_S2C_StarMentorGetMentorList;
		if (msg != null && m_Grid != null)
		{
			m_Grid.RefreshGrid(msg.m_Players, this, null);

			RefreshFreeTag();
		}
	}
}
