/*
 * Draws one recipient row of the detail list. The name and the amount both get an NGUI color tag
 * at the start, one tag for the leader row and another for the rest. The currency icon takes the
 * sprite name passed in, and the leader marker is shown only on the leader row.
 */
using UnityEngine;
using PrideLor.Client.Network.RedEnvelope;

public class RedEnvelope_DetailItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelPlayerName;

    [SerializeField]
    private UILabel m_LabelMoney;

    [SerializeField]
    private GameObject m_Leader;

    [SerializeField]
    private UISprite m_SprMoneyIcon;

    /// <summary>
    /// 筷标文字的颜色
    /// </summary>
    private string m_strLeaderColor = "[BA1919]";

    /// <summary>
    /// 普通文字颜色
    /// </summary>
    private string m_strNormalColr = "[A26515]";


    /// <summary>
    /// Item初始化
    /// </summary>
    /// <param name="info"></param>
    /// <param name="isLeader"></param>
    /// <param name="moneyType"></param>
    public void InitItem(RedEnvelope_PlayerDetailInfo info, bool isLeader, string moneyType)
    {
        string playerName = info.m_strRoleName;
        string moneyAmount = info.m_MoneyAmount.ToString();
        string color = m_strNormalColr;
        if (isLeader)
        {
            color = m_strLeaderColor;
        }
        // The tag is placed at the start so that it colors the whole label text.
        playerName = color + playerName;
        moneyAmount = color + moneyAmount;
        m_LabelPlayerName.text = playerName;
        m_LabelMoney.text = moneyAmount;
        m_SprMoneyIcon.spriteName = moneyType;
        m_Leader.SetActive(isLeader);
    }
}
