using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The chat window's voice part: the hold-to-record button, shown in voice mode where the channel
/// allows voice. Recording runs while the button is held, or until the recorder's time runs out.
/// </summary>
public class ChatUI_VoiceCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_BtnRecord;

    private bool m_CanVoice;
    private bool m_IsRecording;

    public void Init(ChatChannel channel, bool canVoice)
    {
        m_CanVoice = canVoice;
    }

    public bool IsRecording()
    {
        return m_IsRecording;
    }

    public void SetVoiceRecord(bool inVoice)
    {
        if (m_BtnRecord != null)
        {
            m_BtnRecord.SetActive(inVoice && m_CanVoice);
        }
    }

    public void OnHideUI()
    {
        m_IsRecording = false;
    }

    public void OnRecordAutoEnd(string maxRecordTime)
    {
        m_IsRecording = false;
    }

    void OnPress(bool isPressed)
    {
        m_IsRecording = isPressed && m_CanVoice;
    }
}
