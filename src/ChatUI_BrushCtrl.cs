using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;

/// <summary>
/// The chat window's auto-speech ("brush") part and its big-horn hint: the start and pause buttons
/// follow the auto-speech state, the hint shows the latest big-horn message.
/// </summary>
public class ChatUI_BrushCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_BtnStart;
    [SerializeField]
    private GameObject m_BtnPause;
    [SerializeField]
    private UILabel m_LabelCount;
    [SerializeField]
    private UILabel m_HornHint;

    public void SetAutoUIState()
    {
        bool speeching = ChatData.CurrentState == AutoSpeechState.Speeching;
        if (m_BtnStart != null)
        {
            m_BtnStart.SetActive(!speeching);
        }
        if (m_BtnPause != null)
        {
            m_BtnPause.SetActive(speeching);
        }
        if (m_LabelCount != null)
        {
            m_LabelCount.text = ChatData.AutoSpeechCount.ToString();
        }
    }

    public void RefreshHornHint()
    {
        if (m_HornHint == null)
        {
            return;
        }
        List<ChatInfo> horns = ChatData.GetChatsHorn();
        m_HornHint.text = (horns != null && horns.Count > 0) ? horns[horns.Count - 1].Txt : string.Empty;
    }
}
