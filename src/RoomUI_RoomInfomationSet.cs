/*
 * Edit panel for the room name and password. PrepareReset fills the inputs from RoomData. Confirm
 * checks the password and sends a change request only when a value differs from RoomData, and both
 * confirm and cancel close the panel by deactivating it.
 */
using UnityEngine;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;

public class RoomUI_RoomInfomationSet : MonoBehaviour
{
    [SerializeField]
    private UIInput m_RoomName = null;
    [SerializeField]
    private UIInput m_RoomPwd = null;

    // 设置完成
    void OnConfirmClick()
    {
        // 输入汉字判断
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            // 如果与当前值相同则不发送
            if (m_RoomName.text != RoomData.RoomName || m_RoomPwd.text != RoomData.RoomPwd)
            {
                //  请求修改设置
                NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoomInfo
                {
                    m_strRoomName = this.m_RoomName.text,
                    m_strRoomPwd = this.m_RoomPwd.text,
                }
                );
            }

            // 关闭面板，避免连续点击造成多次发送
            this.gameObject.SetActive(false);
        }
        else
        {
            // Shown when the password contains Chinese characters; the panel stays open and
            // nothing is sent.
            string tips = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    // 取消修改
    void OnCancelClick()
    {
        this.gameObject.SetActive(false);
    }

    // 重置房间名、口令
    public void PrepareReset()
    {
        // Overwrites the inputs with the current room values, so confirming without edits sends no
        // request.
        m_RoomName.text = RoomData.RoomName;
        m_RoomPwd.text = RoomData.RoomPwd;
    }
}
