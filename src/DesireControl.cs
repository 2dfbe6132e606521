using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;

/// <summary>
/// 许愿: the panel that asks whether to put a good on the player's wish list; on yes the good's
/// item type is sent as the wish.
/// </summary>
public class DesireControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblItemName = null;

    private MallGood m_Good;

    public void Init()
    {
        m_Good = null;
        gameObject.SetActive(false);
    }

    public void OnShow(MallGood good)
    {
        m_Good = good;
        m_LblItemName.text = good.m_ItemInfo.m_strName;
        gameObject.SetActive(true);
    }

    private void OnClickOK()
    {
        GameMsg_C2S_MallDesire msg = new GameMsg_C2S_MallDesire();
        msg.nTypeID = m_Good.m_nType;
        NetworkMgr.SendMsg(msg);
        Init();
    }

    private void OnClickCancel()
    {
        Init();
    }
}
