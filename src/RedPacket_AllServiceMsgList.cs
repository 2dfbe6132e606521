/*
 * Shows the list of server-wide red packet messages and handles composing a new server-wide
 * message. InitData fills a pooled drag-panel list from RedPacketCommond entries and reuses the
 * cached items on later calls. When input finishes, OnFinishInput runs the text through the chat
 * deny check and stores the result in m_HasDeny. OnClickSend checks that flag first, then checks
 * for empty and overlong text, and only then broadcasts the text on the Chat_SendBigHornMsg
 * messenger channel.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;

using UnityEngine;
using Object = UnityEngine.Object;

public class RedPacket_AllServiceMsgList : NetMonoBehaviour
{
    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private UIInput m_AllServiceWord;
    [SerializeField]
    private GameObject m_AllServicesPanel;
    [SerializeField]
    private int m_InputMaxLength = 10;

    private DragpanelItemCache<RedPacket_AllServiceMsgItem> m_DragCache;

    /// <summary>
    /// Holds the deny result of the last finished input. OnClickSend refuses to send while it is
    /// true, whatever the field now contains.
    /// </summary>
    private bool m_HasDeny = false;


    private void OnClickSend()
    {
        if (m_AllServiceWord != null)
        {
            if (m_HasDeny)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_InputDeny"), null);
                return;
            }

            if (string.IsNullOrEmpty(m_AllServiceWord.text))
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_InputIsEmpty"), null);
                return;
            }

            // Length is counted in UTF-16 chars. With the default limit of 10, an 11-character
            // text is rejected and a 10-character text passes.
            if (m_AllServiceWord.text.Length > m_InputMaxLength)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("RedPacket_InputTooLong"), null);
                return;
            }

            Messenger<string>.Broadcast("Chat_SendBigHornMsg", m_AllServiceWord.text);
            
            // The field is cleared and the panel hidden only after a successful broadcast. Each
            // rejection above returns with the text left in place.
            m_AllServiceWord.text = null;
            UIUtils.SetActive(m_AllServicesPanel, false);
        }
    }

    protected void OnClickAllServiceClose()
    {
        UIUtils.SetActive(m_AllServicesPanel, false);
    }

    /// <summary>
    /// The first call builds the item cache from the prefab, grid and offset. Later calls reset the
    /// cache so the list is rebuilt from scratch. One item is occupied per message, in order, and a
    /// message is skipped when OccupyItem returns null.
    /// </summary>
    public void InitData(List<RedPacketCommond> m_Messgages)
    {
        if (m_DragCache == null)
        {
            m_DragCache = new DragpanelItemCache<RedPacket_AllServiceMsgItem>(m_Prefab, m_Grid, m_Offset);
        }
        else
        {
            m_DragCache.ResetCache();
        }

        RedPacket_AllServiceMsgItem item = null;
        RedPacketCommond commond = null;
        for (int index = 0, size = m_Messgages.Count; index < size; ++index)
        {
            item = m_DragCache.OccupyItem();
            if (item != null)
            {
                commond = m_Messgages[index];
                item.InitData(commond.m_PlayerName, commond.m_MsgCommond, commond.m_LeaveNum);
            }
        }
    }

    protected void OnFinishInput(string text)
    {
        if (m_AllServiceWord != null)
        {
            string filterStr = null;
            // HasChatDeny supplies both the text written back into the field and the deny flag.
            // The field shows the returned text while the flag alone decides whether sending is
            // blocked.
            CChatDenyMgr.HasChatDeny(text, out filterStr, out m_HasDeny);
            m_AllServiceWord.text = filterStr;
        }
    }
}
