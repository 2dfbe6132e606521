using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The couple's red envelope panel of the wedding room: how many envelopes the couple has, and each
/// gift tier with the envelope counts it covers.
/// </summary>
public class WeddingRoomUI_WeddingGiftList : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabEnvelopeCount;
    [SerializeField]
    private UILabel[] m_LabGiftRanges;

    public void Inited(GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult giftInfo)
    {
        UIUtils.LabelShow(m_LabEnvelopeCount, giftInfo.m_nRedEnvelopeCount);
        for (int i = 0; m_LabGiftRanges != null && i < m_LabGiftRanges.Length; i++)
        {
            WeddingGiftInfo gift = i < giftInfo.m_WeddingGiftList.Count ? giftInfo.m_WeddingGiftList[i] : null;
            UIUtils.LabelShow(m_LabGiftRanges[i], gift != null ? gift.minEnvelopeCount + "-" + gift.maxEnvelopeCount : string.Empty);
        }
    }
}
