/*
 * Opens the emoji menu, listens for the server's reply to a head-emoji request, and on success
 * starts a cooldown shared by every emoji item. The cooldown value starts at 1. Each FixedUpdate
 * lowers it by a step chosen so it reaches zero after ChatData.s_EmojiCoolDownTime seconds. The
 * value is pushed to all items found at the last menu refresh.
 */
using PrideLor.Client.Data.BigEmoji;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 表情列表
/// </summary>
public class EmojiList : NetMonoBehaviour
{
    [SerializeField]
    private OverlappedGrid m_OverlapGrid;
    [SerializeField]
    private GameObject m_Menu;
    [SerializeField]
    private PlayMakerFSM m_Fsm;

    /// <summary>
    /// 冷却状态
    /// </summary>
    private bool m_Cooldowning;
    /// <summary>
    /// 冷却期间需要FixedUpdate的次数
    /// </summary>
    private float m_DeltaAmount;
    /// <summary>
    /// 表情项列表
    /// </summary>
    private EmojiItem[] items;
    /// <summary>
    /// 每次变化量
    /// </summary>
    private float m_Interval ;
    /// <summary>
    /// 冷却值
    /// </summary>
    private float m_CoolDownValue = 1f;
    void Start()
    {
        // Example: a 3 second cooldown with a 0.02 s fixed step gives 150 steps, so m_Interval is
        // 1/150 per step.
        m_DeltaAmount = ChatData.s_EmojiCoolDownTime / Time.fixedDeltaTime;
        m_Interval = 1 / m_DeltaAmount;
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendHeadEmoji, OnSendHeadEmojiRes);
    }

    void FixedUpdate()
    {
        if (m_Cooldowning)
        {
            m_CoolDownValue -= m_Interval;
            // Once the value reaches zero or below it is reset to 1, and the items then receive 1
            // with cooldown false, which hides their overlay.
            m_Cooldowning = m_CoolDownValue > 0;
            if (!m_Cooldowning)
            {
                m_CoolDownValue = 1;
            }
            if (items != null)
            { 
                for (int i = 0,iMax = items.Length; i < iMax; i++)
                {
                    items[i].SetArgus(m_CoolDownValue,m_Cooldowning);
                }
            }
        }
    }

    public void HideMenuPanel()
    {
        if (m_Fsm != null)
        {
            m_Fsm.SendEvent("Hide");
        }
    }
    /// <summary>
    /// Reached only from a successful reply, so the cooldown starts after the server accepts the
    /// emoji, not at the click.
    /// </summary>
    private void OnClickEmoji()
    {
        m_Cooldowning = true;
        HideMenuPanel();
    }
    private void OnClickMenuBtn()
    {
        if (m_OverlapGrid != null)
        {
            m_OverlapGrid.RefreshGrid(BigEmojiDataMgr.EmojiInfoList, null, null);
        }
        // Collected after the grid refresh and including inactive children, so FixedUpdate updates
        // every item the grid now holds.
        items = GetComponentsInChildren<EmojiItem>(true);
    }

    private void OnSendHeadEmojiRes(GameMsgBase msg)
    {
        GameMSG_S2C_SendHeadEmoji result = msg as GameMSG_S2C_SendHeadEmoji;
        if (result != null)
        {

            // A positive error shows the loading tip and leaves the cooldown untouched.
            if (result.m_Error > 0)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_EmojiLoading"), null);
            }
            else
            {
                OnClickEmoji();
            }
        }

    }
}
