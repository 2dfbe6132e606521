using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The option list that opens beside a row of the wedding status list, for that row's wedding:
/// its bless button (off once the player has blessed the couple) blesses the couple.
/// </summary>
public class WeddingHallUI_WeddingOptionList : MonoBehaviour
{
    [SerializeField]
    private UIImageButton m_BtnBless;

    private WeddingStatusItemInfo m_ItemInfo;

    public void ShowOption(Transform item, WeddingStatusItemInfo itemInfo)
    {
        m_ItemInfo = itemInfo;
        UIUtils.SetButtonEnable(m_BtnBless, !itemInfo.m_bBlessed);
        transform.position = new Vector3(transform.position.x, item.position.y, transform.position.z);
        gameObject.SetActive(true);
    }

    private void OnClickBlessBtn()
    {
        if (m_ItemInfo != null && !m_ItemInfo.m_bBlessed)
        {
            GameMsg_C2S_BlessingPair msg = new GameMsg_C2S_BlessingPair();
            msg.coupleID = m_ItemInfo.m_nPairId;
            NetworkMgr.SendMsg(msg);
        }
        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
