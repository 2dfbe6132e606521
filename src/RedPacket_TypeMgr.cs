/*
 * Drives the red packet sending screen. It tracks the current packet type, keeps one
 * RedPacketTypeSelect panel per type and routes button events to the panel of the current type.
 * Awake indexes the panels by type and hands each a reference to this manager. Every enable resets
 * to m_StartRedType and reloads the level and progress display through SetDefault.
 * OnClickSendPacket checks the current panel's coin, people and command inputs plus the required
 * item, then sends the packet request and waits for the packet list reply. The friend selection is
 * dropped whenever the type moves away from HeroicFriend.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

/// <summary>
/// 类型切换
/// </summary>
public class RedPacket_TypeMgr : NetMonoBehaviour
{
    [SerializeField]
    protected UILabel m_ExchangRateResult;
    [SerializeField]
    protected UILabel m_SelectLabel;
    [SerializeField]
    protected RedPacket_AllServiceCtrl m_AllServiceCtrl = null;
    [SerializeField]
    protected RedPacket_FriendSelectCtrl m_FriendCtrl = null;
    [SerializeField]
    protected RedPacket_RelationList m_RelationList;
    [SerializeField]
    protected RedPacket_FriendList m_FriendList;
    [SerializeField]
    protected RedPacket_LevelList m_LevelList;
    [SerializeField]
    protected RedPacketTypeSelect[] m_DropDownPanel = null;
    [SerializeField]
    protected RedPacket_DefaultCmdList m_DefaultCmdList = null;
    [SerializeField]
    protected UILabel m_ProgressValue;
    [SerializeField]
    protected Transform m_ProgressTrans;
    [SerializeField]
    protected RedPacketType m_StartRedType = RedPacketType.HeroicWord;
	protected RedPacketType m_PacketType;
    protected Vector3 m_TargetPos = Vector3.zero;
    protected bool m_IsNeedMove = false;
	protected bool m_FriendIsNeedMove = false;
    /// <summary>
    /// Built once in Awake from m_DropDownPanel; if two panels share a type, the later one wins.
    /// </summary>
    protected Dictionary<RedPacketType, RedPacketTypeSelect> m_DropDownPanelDict = new Dictionary<RedPacketType, RedPacketTypeSelect>();
	protected RedPacketType PacketType
	{
		get
		{
			return m_PacketType;
		}
		// Leaving HeroicFriend for another type clears the friend selection; staying on it or
		// switching to it keeps the selection.
		set
		{
			if (PacketType == RedPacketType.HeroicFriend && value != RedPacketType.HeroicFriend)
			{
				m_FriendCtrl.ClearData();
			}
			m_PacketType = value;
		}
	}

	void Awake()
	{
		if (m_FriendCtrl != null)
		{
			m_FriendCtrl.ClearData();
		}
		PacketType = m_StartRedType;
		for (int i = 0; i < m_DropDownPanel.Length; i++)
		{
			m_DropDownPanelDict[m_DropDownPanel[i].PacketType] = m_DropDownPanel[i];
			m_DropDownPanel[i].OnStart(this);
		}
	}

	protected override void OnEnable()
	{
		// Runs on every enable, so reopening the screen always returns to the start type and drops
		// the previous choice.
		PacketType = m_StartRedType;
		SetDefault();
		SetDropDownState(PacketType);
	}
	
	/// <summary>
	/// 初始化此红包多级数据
	/// </summary>
	protected virtual void InitData()
	{
        // Reads the configuration and blessing progress for the current PacketType, so PacketType
        // must be set before this runs.
        List<RedPacketConfig> configList = RedPacketData.GetConfig(PacketType);
        List<uint> blessingProgress = RedPacketData.GetBlessingProgress(PacketType);
        float pos = 0;
        if (m_LevelList != null)
        {
            pos = m_LevelList.InitData(configList, blessingProgress, this);
        }
        if (m_ProgressValue != null)
        {
            m_ProgressValue.text = RedPacketData.s_AggreConsump.ToString();
        }
        if (m_ProgressTrans != null)
        {
            Vector3 lp = m_ProgressTrans.localPosition;
            // The level list returns an x offset and the progress marker moves to it; without a
            // level list the marker goes to x 0.
            lp.x = pos;
            m_ProgressTrans.localPosition = lp;
        }
    }

	protected void SetDefault()
	{
		InitData();
		if (m_DefaultCmdList != null)
		{
			m_DefaultCmdList.InitData();
		}
	}

	protected void OnClickDropDown()
	{
        RedPacketTypeSelect dropDownPanel = null;
        if (m_DropDownPanelDict.TryGetValue(PacketType, out dropDownPanel))
        {
            dropDownPanel.OnSelected(PacketType);
        }
	}

    public void OnHide(string text)
    {
        if (m_SelectLabel != null)
        {
            m_SelectLabel.text = text;
        }
    }

    public void OnSetCoin(RedPacketConfig config)
    {
        for (int i = 0; i < m_DropDownPanel.Length; i++)
        {
            // Pushes one config's values to every panel, not only to the panel of the current
            // type.
            m_DropDownPanel[i].SetCoin(config.m_MBCoin, config.m_MinNum, config.m_MaxNum, config.m_ExchangeRate);
        }
    }

	public void OnClickAllServiceBtn()
	{
		if (m_AllServiceCtrl)
		{
			m_AllServiceCtrl.Open(PacketType);
		}
	}

	public void OnClickType(RedPacketType type)
	{
		// The checked state refreshes on every click, but the data reloads only when the type
		// actually changes.
		SetDropDownState(type);
		if (PacketType != type)
		{
			PacketType = type;
			SetDefault();
		}
	}

	protected void SetDropDownState(RedPacketType type)
	{
		for (int i = 0; i < m_DropDownPanel.Length; i++)
		{
			m_DropDownPanel[i].SetChecked(type);
		}
	}

	protected void OnClickSendPacket()
	{
        RedPacketTypeSelect dropDownPanel = null;
        if (m_DropDownPanelDict.TryGetValue(PacketType, out dropDownPanel))
        {
            GameMsg_C2S_SendRedPacket msg = new GameMsg_C2S_SendRedPacket();
            uint coin = 0;
            uint num = 0;
            // Only BlessingWord and BlessingLucky pass isWorld false to CheckCoin; every other
            // type passes true.
            bool isWorld = (PacketType == RedPacketType.BlessingWord || PacketType == RedPacketType.BlessingLucky) ? false : true;
            // Coin, people and command checks run in this order, and the first one that fails ends
            // the send with nothing sent.
            if (!dropDownPanel.CheckCoin(out coin, isWorld))
            {
                return;
            }
            if (!dropDownPanel.CheckPeople(out num))
            {
                return;
            }
            if (!dropDownPanel.CheckCmdMsg())
            {
                return;
            }
            //检查大喇叭是否足够
            bool needbigspeaker = (PacketType == RedPacketType.HeroicWord || PacketType == RedPacketType.BlessingWord) ? true : false;
            // HeroicWord and BlessingWord also need at least one item 32002; without it, a yes/no
            // box offers to buy it and passes the same ID on to OnGotoMallCart.
            if (needbigspeaker && PrideLor.Client.Logic.CommonLogic.GetAllItemTotalCount(32002) <= 0)
            {
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Chat_HasNoBigSpeaker"),
                    SystemTips.GetTipsContent("All_Buy"),
                    OnGotoMallCart,
                    (uint)32002);
                return;
            }

            msg.m_Coin = coin;
            msg.m_Num = num;
            msg.m_CommondMsg = dropDownPanel.CmdMsg;
            msg.m_Type = PacketType;
            List<uint> friends = null;
            // For HeroicFriend the list starts with the main player's own ID, followed by the
            // selected friends; other types send a null list.
            if (PacketType == RedPacketType.HeroicFriend)
            {
                friends = new List<uint>();
                friends.Add(PrideLor.Client.Logic.CommonLogicData.MainPlayerID);
                if (m_FriendCtrl != null && m_FriendCtrl.SelectedList != null)
                {
                    friends.AddRange(m_FriendCtrl.SelectedList);
                }
            }

            msg.m_Friends = friends;
            PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
            // Waits for the MSG_S2C_RedPkgList reply, while the panel inputs are cleared right
            // away without waiting for it.
            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.MSG_S2C_RedPkgList);
            dropDownPanel.Clear();
        }
	}

    protected void OnGotoMallCart(object idObj)
    {
        // The box hands the ID over as a boxed uint, so this cast must stay an exact uint
        // unboxing.
        uint id = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.Shop, new List<uint>() { id });
    }

	protected void OnClickFriendGroupClose()
	{
        RedPacketTypeSelect dropDownPanel = null;
        if (m_DropDownPanelDict.TryGetValue(PacketType, out dropDownPanel))
        {
            // The panel's people field receives the selection count as text before the selector
            // closes.
            dropDownPanel.People = m_FriendCtrl.SelectCount.ToString();
        }
		UIUtils.SetActive<RedPacket_FriendSelectCtrl>(m_FriendCtrl, false);
	}

	protected void OnClickSelectFriend()
	{
		if (m_FriendCtrl != null)
		{
			m_FriendCtrl.Open();
		}
	}

	protected void OnClickDefaultCmdDropDown()
	{
        RedPacketTypeSelect dropDownPanel = null;
        if (m_DropDownPanelDict.TryGetValue(PacketType, out dropDownPanel))
        {
            dropDownPanel.OnClickDropDownCmd();
        }
	}

    void OnFinishInput(string text)
    {
        // Input text goes only to the panel of the current type; if no panel exists for it, the
        // text is ignored.
        if (m_DropDownPanelDict.ContainsKey(PacketType))
        {
            RedPacketTypeSelect panel = m_DropDownPanelDict[PacketType];
            panel.OnRefreshLabel(text);
        }
    }
}
