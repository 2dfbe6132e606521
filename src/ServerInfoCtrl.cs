/*
 * Server selection panel on the login screen. Show toggles the panel and fills the last-server
 * label and list only when opened. Both close paths pass the login control a server id and then
 * hide the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerInfoCtrl : MonoBehaviour
{
    [SerializeField]
    UILabel m_LabelLastServerName;

    [SerializeField]
    ServerInfoList m_ServerInfoList;

    [SerializeField]
    LoginUI_Control m_LoginCtrl;

    /// <summary>
    /// Server id that was current when the panel opened; closing without a pick restores it.
    /// </summary>
    int m_chooseSeverId;

    public void Show(bool show, List<CParserServerInfo.ServerInfo> listServer, string lastServerName , int chooseSeverId)
    {
        gameObject.SetActive(show);
        if (show)
        {
            Init(listServer,lastServerName, chooseSeverId);
        }
    }

    void Init(List<CParserServerInfo.ServerInfo> listServer, string lastServerName, int chooseSeverId)
    {
        if (m_LabelLastServerName != null)
        {
            m_LabelLastServerName.text = lastServerName;
        }   

        if (m_ServerInfoList != null)
        {
            m_ServerInfoList.InitItemList(listServer, chooseSeverId);
        }
        m_chooseSeverId = chooseSeverId;
    }

    public void OnClickItem(CParserServerInfo.ServerInfo serverInfo)
    {
        m_LoginCtrl.SetCurServer(serverInfo.m_ServerId);
        // Hiding skips Init, so the null list and empty name are never used.
        Show(false, null, string.Empty, 0);
    }

    void OnClickClose()
    {
        m_LoginCtrl.SetCurServer(m_chooseSeverId);
        Show(false, null, string.Empty, 0);
    }
}
