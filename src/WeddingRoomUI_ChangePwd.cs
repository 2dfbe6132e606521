/*
 * Handles the wedding room's change-password dialog. Confirming rejects text containing Chinese
 * with a tip box; otherwise it closes the dialog. PrepareReset fills the field with the stored
 * password.
 */
using UnityEngine;

using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

public class WeddingRoomUI_ChangePwd : MonoBehaviour 
{
    [SerializeField]
    private WeddingRoomUI_Control m_Control;
    [SerializeField]
    private UIInput m_RoomPwd;

    void OnConfirmClick()
    {
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            // An unchanged password sends no request, but the dialog still closes.
            if (!m_RoomPwd.text.Equals(MyWeddingRoomData.m_WeddingRoomPwd))
            {
                m_Control.RequestChangePwd(m_RoomPwd.text);
            }
            this.gameObject.SetActive(false);
        }
        else
        {
            string tips = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    void OnCancelClick()
    {
        this.gameObject.SetActive(false);
    }

    public void PrepareReset()
    {
        m_RoomPwd.text = MyWeddingRoomData.m_WeddingRoomPwd;
    }
}
