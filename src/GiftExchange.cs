/*
 * Shows the gift-code exchange panel. InitActivityInfo fills the title and text from the
 * code-activity data, adds the title to the grid, measures the text to find where it ends, and
 * then places the code input below it. The confirm button sends the typed code and blocks input
 * until the server replies with success or failure; an empty code only shows a tip.
 */
using System;
using UnityEngine;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;

public class GiftExchange : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;
    [SerializeField]
    private UIInput m_AwardCodeInput;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_ActivityTitle;
    [SerializeField]
    private GameObject m_ActivityInput;

    /// <summary>
    /// Where the input block goes, set by SetOrgPosition from the measured height of the content
    /// text.
    /// </summary>
    private Vector3 m_OrgPos = Vector3.zero;

    public void InitActivityInfo()
    {
        if (AllActivityData.m_CDKeyInfo == null)
        {
            Debug.Log("Init Activity Info Error: info is null");
            return;
        }

        // The content text has to be set before SetOrgPosition, which measures this label.
        m_ActiveTitle.text = AllActivityData.m_CDKeyInfo.m_Title;
        m_ActiveContent.text = AllActivityData.m_CDKeyInfo.m_Content;
        m_AwardCodeInput.text = string.Empty;

        //添加标题
        m_SimpleGrid.AddItemToGrid(m_ActivityTitle);
        m_ActivityTitle.transform.localScale = new Vector3(1, 1, 1);

        SetOrgPosition();

        //添加内容
        m_SimpleGrid.AddItemToGrid(m_ActivityInput);
        m_ActivityInput.transform.localScale = new Vector3(1, 1, 1);
        // Set after AddItemToGrid so the measured position replaces the one the grid gave the
        // input block.
        m_ActivityInput.transform.localPosition = m_OrgPos;
    }

    /// <summary>
    /// Counts the lines the content takes, then puts m_OrgPos at the content's y less the line
    /// count times the scaled line height, and 50 lower still.
    /// </summary>
    private void SetOrgPosition()
    {
        //求内容的占行
        int txtLines = 0;
        string txt = m_ActiveContent.text;

        string[] paragraphs = txt.Split('\n');
        int paragraphCount = paragraphs.Length;
        for (int i = 0; i < paragraphCount; ++i)
        {
            string paragraph = paragraphs[i];

            Vector2 size = Vector2.zero;
            if (!string.IsNullOrEmpty(paragraph))
            {
                size = m_ActiveContent.font.CalculatePrintedSize(paragraph, m_ActiveContent.supportEncoding, m_ActiveContent.symbolStyle);
            }
            else
            {
                size = Vector2.one;
            }

            // Lines per paragraph are the scaled width divided by lineWidth, rounded up: 450 wide
            // at a 200 lineWidth gives 3, exactly 400 gives 2. An empty paragraph is measured as 1
            // wide, which gives one line.
            int line = (((size.x * m_ActiveContent.cachedTransform.localScale.x) % m_ActiveContent.lineWidth) == 0) ? (int)((size.x * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth) : (int)((size.x * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth + 1);

            txtLines += line;
        }

        //求位置
        m_OrgPos = new Vector3(0f, (m_ActiveContent.cachedTransform.localPosition.y - txtLines * m_ActiveContent.cachedTransform.localScale.y - 50f), 0f);
    }

    private void OnClickConfirmBtn(GameObject go)
    {
        // Only a non-empty code is sent; the text is sent as typed.
        if (m_AwardCodeInput.text.Length > 0)
        {
            GameMsg_C2S_ItemAward gameMsg = new GameMsg_C2S_ItemAward();
            gameMsg.m_strAwardCode = this.m_AwardCodeInput.text;

            // The wait starts after sending and ends on either the success or the failure message,
            // blocking other actions until the reply.
            NetworkMgr.SendMsg(gameMsg);

            //---屏蔽所有操作
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ItemAwardSuc, GameMsgType.MSG_S2C_ItemAwardFail);
        }
        else
        {
            // An empty code sends nothing and only shows a tip box.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("AnnounceType_EmptyAwardCode"), null);
        }
    }
}
