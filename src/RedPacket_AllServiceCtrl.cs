/*
 * Shows the full-server red packet panel. Open shows the panel, sends a request for the given type
 * and starts waiting on the reply. The reply handler, registered in Start, shows the panel again
 * and fills the message list from the reply. Closing clears the word input and hides the panel.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;

public class RedPacket_AllServiceCtrl : NetMonoBehaviour
{
    [SerializeField]
    private RedPacket_AllServiceMsgList m_AllServiceMsgList;

    [SerializeField]
    protected UIInput m_AllServiceWord;

    [SerializeField]
    protected int m_InputMaxLength = 10;
    
     [SerializeField]
    private GameObject m_AllServicesPanel;

    // Use this for initialization
    void Start()
    {
        // Replies are handled only after Start has registered this processor.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FullServiceRedPacket, OnProcessFullServices);
	}
    	
	// Update is called once per frame
    void Update()
    {
	
	}

    /// <summary>
    /// 显示全服红包内容
    /// </summary>
    /// <param name="Msg"></param>
    private void OnProcessFullServices(GameMsgBase Msg)
    {
        // Messages of any other type are ignored.
        var msg = Msg as GameMsg_S2C_FullServiceRedPacket;
        if (msg != null)
        {
            UIUtils.SetActive(m_AllServicesPanel, true);
            //显示数据 
            if(m_AllServiceMsgList != null)
                m_AllServiceMsgList.InitData(msg.m_Messages);
        }
    }

    /// <summary>
    /// 打开全服红包界面
    /// </summary>
    /// <param name="type">全服类型</param>
    public void Open(RedPacketType type)
    {
        UIUtils.SetActive(m_AllServicesPanel, true);
        NetworkMgr.SendMsg(new GameMsg_C2S_FullServiceRedPacket() { m_Type = type });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FullServiceRedPacket);
    }

    protected void OnClickAllServiceClose()
    {
        // m_AllServiceWord must be assigned, because it is written directly.
        m_AllServiceWord.text = null;
        UIUtils.SetActive(m_AllServicesPanel, false);
    }
}
