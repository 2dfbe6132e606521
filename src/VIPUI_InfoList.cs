/*
 * Pages through VIP privilege levels, from 1 up to the number of VIPPrivilegeData entries, showing
 * one at a time through VIPUI_InfoItem. It opens on the player's level clamped into that range.
 * The arrows are hidden at the ends, so clicking keeps the index in range.
 */
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.VIP;
using UnityEngine;

public class VIPUI_InfoList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_VIPPanel;

    [SerializeField]
    private UIDraggablePanel m_DailyRewardPanel;

    [SerializeField]
    private UIImageButton m_btnLeft;

    [SerializeField]
    private UIImageButton m_btnRight;

    [SerializeField]
    private VIPUI_InfoItem m_InfoItem;

    [SerializeField]
    private GameObject m_Loading;

    [SerializeField]
    private PlayMakerFSM m_FlipEffect;

    /// <summary>
    /// A 1-based level used both as the page number and as the lookup key.
    /// </summary>
    private ushort m_nShowIndex;

    private int m_nPageCount = 0;

    #region 内部逻辑

    public void InitVIPInfoList()
    {
        m_nPageCount = VIPData.Instance.VIPPrivilegeData.Count;
        m_nShowIndex = VIPData.Instance.VIPInfo.m_nLevel;
        // Examples: level 0 shows page 1, and level 12 with 10 pages shows page 10.
        if (m_nShowIndex < 1)
        {
            m_nShowIndex = 1;
        }
        else if (m_nShowIndex > m_nPageCount)
        {
            m_nShowIndex = (ushort)m_nPageCount;
        }
        ShowVipPrivilege();
    }

    private void ShowVipPrivilege()
    {
        m_Loading.SetActive(true);
        m_btnLeft.gameObject.SetActive(m_nShowIndex > 1);
        // With a single page, both arrows are hidden.
        m_btnRight.gameObject.SetActive(m_nShowIndex < m_nPageCount);
        CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(m_nShowIndex);
        m_InfoItem.InitVipPrivilegeInfo(info);
        // Both scroll panels return to the start whenever a page changes.
        m_VIPPanel.ResetPosition();
        m_DailyRewardPanel.ResetPosition();

        m_Loading.SetActive(false);
    }

    private void OnClick_LeftInfo()
    {
        m_nShowIndex--;
        m_FlipEffect.SendEvent("FlipLeft");
        ShowVipPrivilege();
    }
    private void OnClick_RightInfo()
    {
        m_nShowIndex++;
        m_FlipEffect.SendEvent("FlipEffect");
        ShowVipPrivilege();
    }
    #endregion
}
