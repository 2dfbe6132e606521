/*
 * Holds the inspector-bound widgets and input checks for one red packet type's send form.
 * SetChecked shows this form only when its type is the chosen one, and collapses its dropdowns.
 * SetCoin and SetHeroicCoin set the recipient range and the minimum coin that CheckPeople and
 * CheckCoin later enforce. Each Check method shows a tip box for the first rule broken and returns
 * false. OnRefreshLabel records whether the chat filter flagged the command text, so that
 * CheckCmdMsg can refuse it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedPacket;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RedPacketTypeSelect
{
    [SerializeField]
    private RedPacketType m_PacketType;

    [SerializeField]
    private GameObject m_ShowPanel;

    [SerializeField]
    private UIInput m_Coin;

    [SerializeField]
    private UIInput m_People;

    [SerializeField]
    private UIInput m_CmdMsg;

    /// <summary>
    /// Inclusive limit on the command text length, counted in characters by CheckCmdMsg.
    /// </summary>
    [SerializeField]
    private int m_MaxCmdLength = 10;

    [SerializeField]
    private GameObject m_DropDownArrow;

    [SerializeField]
    private GameObject m_CheckPanel;

    [SerializeField]
    private RedPacket_TypeSelect[] m_SelectList;

    [SerializeField]
    private Transform m_DropDownCmdArrow;

    [SerializeField]
    private GameObject m_DropDownCmd;

    [SerializeField]
    private UILabel m_ExchangeNum;

    [SerializeField]
    private GameObject m_Background;

    [SerializeField]
    private GameObject m_BoxBlocking;

    [SerializeField]
    private GameObject m_HornBoxBlocking;

    /// <summary>
    /// Inclusive recipient range enforced by CheckPeople. SetCoin sets it, and SetHeroicCoin
    /// replaces it when a config tier is matched.
    /// </summary>
    private uint m_MinNum = 0;
    private uint m_MaxNum = 0;
    /// <summary>
    /// Set by OnRefreshLabel from the chat filter, and read by CheckCmdMsg.
    /// </summary>
    private bool m_HasDeny = false;
    /// <summary>
    /// 最少钻
    /// </summary>
    private uint m_MinCoin = uint.MaxValue;

    public RedPacketType PacketType
    {
        get
        {
            return m_PacketType;
        }
    }

    /// <summary>
    /// Reads and writes the recipient input text, and gives an empty string when no input is
    /// assigned.
    /// </summary>
    public string People
    {
        get
        {
            if (m_People != null)
                return m_People.text;
            return string.Empty;
        }
        set
        {
            if(m_People != null)
                m_People.text = value;
        }
    }

    public string CmdMsg
    {
        get
        {
            if (m_CmdMsg != null)
                return m_CmdMsg.text;
            return string.Empty;
        
        }
    }

    public void SetChecked(RedPacketType targetType)
    {
        // Every form receives this call. Only the form whose type matches stays visible, and every
        // form closes its pickers and clears its command text.
        UIUtils.SetActive(m_ShowPanel, targetType == m_PacketType);
        UIUtils.SetActive(m_CheckPanel, false);
        UIUtils.SetActive(m_Background, false);
        UIUtils.SetActive(m_BoxBlocking, false);
        // Resets the arrow to unrotated, to match the closed check panel.
        m_DropDownArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if(m_CmdMsg != null)
            m_CmdMsg.text = null;
        if (m_DropDownCmdArrow != null)
            m_DropDownCmdArrow.localRotation = Quaternion.Euler(0, 0, 0);
        UIUtils.SetActive(m_DropDownCmd, false);
        UIUtils.SetActive(m_HornBoxBlocking, false);
    }

    public void OnSelected(RedPacketType targetType)
    {
        if (m_CheckPanel != null)
            m_CheckPanel.SetActive(!m_CheckPanel.activeSelf);
        // Each call flips the arrow by 180 degrees, so it stays in step with the panel's open
        // state as long as both start closed.
        m_DropDownArrow.transform.Rotate(0, 0, 180);
        UIUtils.SetActive(m_BoxBlocking, m_CheckPanel.activeSelf);
    }

    /// <summary>
    /// 设置钻
    /// </summary>
    /// <param name="mbCoin"></param>
    public void SetCoin(uint mbCoin, uint minNum, uint maxNum, float exchange) 
    {
        if(m_Coin != null)
            m_Coin.text = mbCoin.ToString();
        if (m_People != null)
        {
            m_People.defaultText = SystemTips.GetTipsContent("RedPacket_DefaultPeopleTip", minNum, maxNum);
            m_People.text = null;
        }
        m_MinNum = minNum;
        m_MaxNum = maxNum;
        // m_MinCoin starts at uint.MaxValue and keeps the smallest amount seen across calls. For
        // example, calls with 100 and then 50 leave 50, and a later call with 200 keeps 50.
        if (mbCoin < m_MinCoin)
            m_MinCoin = mbCoin;
        // The cast truncates: a rate of 1.5 with 3 coins shows 4.
        string exchangeNumContent = SystemTips.GetTipsContent("RedPacket_ExchangeNum", (int)(exchange * mbCoin));
        UIUtils.LabelShow(m_ExchangeNum, exchangeNumContent);
    }

    /// <summary>
    /// 设置兑奖比率
    /// </summary>
    public void SetHeroicCoin(string text)
    {
        uint mbCoin = 0;
        if (uint.TryParse(text, out mbCoin))
        {
            // Below the lowest amount, the range and the exchange label are left as they were.
            if (mbCoin < m_MinCoin)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinTooLittle"), null);
                return;
            }

            List<RedPacketConfig> configList = RedPacketData.GetConfig(m_PacketType);
            float exchange = 0;
            uint curMinNum = 0;
            uint curMaxNum = 0;
            // Takes the last tier whose m_MBCoin is not above the amount and stops at the first
            // larger one, so the tiers must be in ascending order. For example, tiers 100, 500 and
            // 1000 with 700 coins pick the 500 tier.
            for (int i = 0; i < configList.Count; i++)
            {
                if (mbCoin < configList[i].m_MBCoin)
                {
                    break;
                }
                curMinNum = configList[i].m_MinNum;
                curMaxNum = configList[i].m_MaxNum;
                exchange = configList[i].m_ExchangeRate;
            }
            // The label and the range are updated before the 50000 cap and the balance check, so
            // an amount refused below still updates them.
            string exchangeNumContent = SystemTips.GetTipsContent("RedPacket_ExchangeNum", (int)(exchange * mbCoin));
            UIUtils.LabelShow(m_ExchangeNum, exchangeNumContent);
            // Exchange stays 0 when no tier was reached, and the current recipient range is then
            // kept.
            if (m_People != null && exchange > 0)
            {
                m_People.defaultText = SystemTips.GetTipsContent("RedPacket_DefaultPeopleTip", curMinNum, curMaxNum);
                m_MinNum = curMinNum;
                m_MaxNum = curMaxNum;
            }

            //钻极限
            if (mbCoin > 50000)
            {
                //钻数量超过极限
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinTooMany", m_MinCoin, 50000), null);
                return;
            }
            if (mbCoin > CommonLogicData.MainPlayer.RoleAttr.Pt)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_MCoinNotEnough"), null);
                return;
            }
        }
        else
        {
            // Empty text and unparsable text get different tips. A negative number fails the uint
            // parse and counts as unparsable.
            if (string.IsNullOrEmpty(text))
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_PeopleIsEmpty"), null);
            }
            else
            { 
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinErrorFormat"), null);
            }
        }
    }

    public void OnStart(RedPacket_TypeMgr Mgr)
    {
        for (int i = 0; i < m_SelectList.Length; i++)
        {
            m_SelectList[i].OnStart(Mgr);
        }
    }

    public void OnClickDropDownCmd()
    {
        if (m_DropDownCmdArrow != null)
            m_DropDownCmdArrow.Rotate(0, 0, 180);
        if (m_DropDownCmd != null)
        {

            bool isActive = !m_DropDownCmd.activeSelf;
            m_DropDownCmd.SetActive(isActive);
            UIUtils.SetActive(m_Background, isActive);
            UIUtils.SetActive(m_HornBoxBlocking, isActive);
        }
    }

    /// <summary>
    /// 检查是否符合红包人数发放规则
    /// </summary>
    /// <returns></returns>
    public bool CheckPeople(out uint people)
    {
        // Both bounds are inclusive: with a range of 3 to 10, 3 and 10 pass while 2 and 11 are
        // refused. On a failed parse, people is 0. m_People must be assigned, because it is read
        // directly.
        bool isRight = true;
        bool isErrorFormat = !(uint.TryParse(m_People.text, out people));
        if (isErrorFormat)
        {
            //红包数量输入为空
            isRight = false;
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_PeopleIsEmpty"), null);
        }
        else if (people < m_MinNum)
        {
            //红包数量低于最小值
            isRight = false;
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_TooLittlePeople"), null);
        }
        else if (people > m_MaxNum)
        {
            //红包数量大于最大值
            isRight = false;
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_TooManyPeople"), null);
        }
        else 
        { }
        return isRight;
    }

    /// <summary>
    /// 检查输入的钻石个数是否符合规则
    /// </summary>
    /// <returns></returns>
    public bool CheckCoin(out uint coin, bool needCheck)
    {
        // Checks run in this order: empty, format, balance, the 50000 cap, and the minimum coin.
        // needCheck false skips the last three but not the s_AggreConsump check after them. coin
        // stays 0 when the field is empty.
        bool isRight = true;
        coin = 0;
        //钻石个数为空
        if (m_Coin == null || string.IsNullOrEmpty(m_Coin.text))
        {
            isRight = false;
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinIsEmpty"), null);
        }
        else
        {
            bool isErrorFormat = !(uint.TryParse(m_Coin.text, out coin));
            if (isErrorFormat)
            {
                //钻石个数格式错误
                isRight = false;
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinErrorFormat"), null);
            }
            else if (needCheck && coin > CommonLogicData.MainPlayer.RoleAttr.Pt)
            {
                //超过拥有的钻石个数
                isRight = false;
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_MCoinNotEnough"), null);
            }
            else if (needCheck && coin > 50000)
            {
                //钻数量超过极限
                isRight = false;
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinTooMany", m_MinCoin, 50000), null);
            }
            else if (needCheck && coin < m_MinCoin)
            {
                //钻数量低于兑换比率最低档位
                isRight = false;
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_CoinTooLittle"), null);
            }
            else if(coin >= RedPacketData.s_AggreConsump)
            {
                //弹出界面，等级未开放
                if (m_PacketType == RedPacketType.BlessingWord || m_PacketType == RedPacketType.BlessingLucky)
                {
                    // At or above RedPacketData.s_AggreConsump, only BlessingWord and
                    // BlessingLucky are refused; other types pass.
                    isRight = false;
                    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_LevelCont"), null);
                }
            }
        }
        return isRight;
    }

    /// <summary>
    /// 检查是否符合发送的规则
    /// </summary>
    public bool CheckCmdMsg()
    {
        bool isRight = true;
        // A form without a command input passes this check.
        if (m_CmdMsg == null)
        { }
        else if (string.IsNullOrEmpty(m_CmdMsg.text))
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_InputIsEmpty"), null);
            isRight = false;
        }
        else if (m_CmdMsg.text.Length > m_MaxCmdLength)
        {
            // A length over m_MaxCmdLength is refused, and exactly m_MaxCmdLength passes.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_InputTooLong"), null);
            isRight = false;
        }
        else if (m_HasDeny)
        {
            // Uses the flag from the last OnRefreshLabel call, not a fresh check of the current
            // text.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_InputDeny"), null);
            isRight = false;
        }
        else { }
        return isRight;
    }

    /// <summary>
    /// 重置显示的数据
    /// </summary>
    public void Clear()
    {
        // The coin text is not cleared here.
        if (m_People != null)
        {
            m_People.text = null;
        }

        if (m_CmdMsg != null)
        {
            m_CmdMsg.text = null;
        }
    }

    public void OnRefreshLabel(string text)
    {
        if (m_CmdMsg != null)
        {
            string str = null;
            // The filter's output string replaces the field text, and m_HasDeny is overwritten on
            // every call.
            CChatDenyMgr.HasChatDeny(text, out str, out m_HasDeny);
            m_CmdMsg.text = str;
        }
    }
};
