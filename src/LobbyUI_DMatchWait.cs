/*
 * Shows how long a match request has waited, counting up as MM:SS each frame, and on cancel asks
 * LobbyUI_Ctrl to cancel the match for the room type given by SetChoosedInfo.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class LobbyUI_DMatchWait : MonoBehaviour
{
    [SerializeField]
    private LobbyUI_Ctrl m_LobbyMgr = null;
    [SerializeField]
    private UILabel m_NameLabel = null;
    [SerializeField]
    private UILabel m_MinuteLabel = null;
    [SerializeField]
    private UILabel m_SecondLabel = null;

    private float m_fWaitTime = 0f;
    private LobbyRoomType m_RoomType = LobbyRoomType.None;

    private int mInaccurateTime = 0;
    private int mMinute = 0;
    private int mSecond = 0;
	
	// Update is called once per frame
	void Update ()
    {
        m_fWaitTime += Time.deltaTime;
        // Seconds are truncated: 125.7 s gives 125, shown as 02 and 05; D2 only pads, so 100
        // minutes shows 100.
        mInaccurateTime = (int)m_fWaitTime;
        mMinute = mInaccurateTime / 60;
        mSecond = mInaccurateTime % 60;
		m_MinuteLabel.text = mMinute.ToString("D2");
		m_SecondLabel.text = mSecond.ToString("D2");
	}

    private void OnCancelClick()
    {
        this.m_LobbyMgr.RequestCancelMatch(m_RoomType);
        // Cancel is the only reset, so a panel hidden another way resumes its old time when shown
        // again.
        this.m_fWaitTime = 0f;
		m_MinuteLabel.text = "00";
		m_SecondLabel.text = "00";
        this.gameObject.SetActive(false);
    }

    public void SetChoosedInfo(string modeName, LobbyRoomType roomType)
    {
        this.m_RoomType = roomType;
        m_NameLabel.text = modeName;
    }
}
