/*
 * Shows the dance group's upgrade dialog: three resource amounts against their maximums, and an
 * upgrade button that asks m_Control to request the upgrade. InitUpgrade reads
 * MyDanceGroupData.m_MyGroupInfo each time it runs, so the dialog reflects the data as it was at
 * that call.
 */
using UnityEngine;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;
using PrideLor.Client;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.DanceGroup;

public class MyDanceGroupUI_Upgrade : MonoBehaviour {

    [SerializeField]
    private MyDanceGroupUI_Control m_Control;

    [SerializeField]
    private UILabel m_Tips;

    [SerializeField]
    private UILabel m_ResACount;

    [SerializeField]
    private UILabel m_ResBCount;

    [SerializeField]
    private UILabel m_ResCCount;

    [SerializeField]
    private UIImageButton m_UpgradeBtn;

    [SerializeField]
    private GlobUI_GoodsItem m_ResAIcon;

    [SerializeField]
    private GlobUI_GoodsItem m_ResBIcon;

    [SerializeField]
    private GlobUI_GoodsItem m_ResCIcon;

    [SerializeField]
    private UILabel m_ExtraA;

    [SerializeField]
    private UILabel m_ExtraB;

    [SerializeField]
    private UILabel m_ExtraC;

    public void InitUpgrade()
    {
        // The tip is given the next level, which is the current level plus one.
        m_Tips.text = SystemTips.GetTipsContent("DanceGroup_UpgradeTips", "", (MyDanceGroupData.m_MyGroupInfo.m_nLevel + 1).ToString());

        SetResIcon();

        bool btnEnable = false;
        uint resAMax = MyDanceGroupData.m_MyGroupInfo.m_nResAMax;
        uint resBMax = MyDanceGroupData.m_MyGroupInfo.m_nResBMax;
        uint resCMax = MyDanceGroupData.m_MyGroupInfo.m_nResCMax;

        // A resource below its maximum is shown in red with NGUI's [FF0000]...[-] colour markup
        // and counts as a shortfall; for example, 40 of 100 shows as a red 40 followed by /100.
        if (MyDanceGroupData.m_MyGroupInfo.m_nResA < resAMax)
        {
            m_ResACount.text = "[FF0000]" + MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString() + "[-]/" + resAMax.ToString();

            btnEnable = true;
        }
        else
        {
            m_ResACount.text = MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString() + "/" + resAMax.ToString();
        }
        if (MyDanceGroupData.m_MyGroupInfo.m_nResB < resBMax)
        {
            m_ResBCount.text = "[FF0000]" + MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString() + "[-]/" + resBMax.ToString();

            btnEnable = true;
        }
        else
        {
			m_ResBCount.text = MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString() + "/" + resBMax.ToString();
        }
        if (MyDanceGroupData.m_MyGroupInfo.m_nResC < resCMax)
        {
            m_ResCCount.text = "[FF0000]" + MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString() + "[-]/" + resCMax.ToString();

            btnEnable = true;
        }
        else
        {
            m_ResCCount.text = MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString() + "/" + resCMax.ToString();
        }

        // The button is enabled only when none of the three resources falls short of its maximum.
        if (btnEnable)
        {
            m_UpgradeBtn.isEnabled = false;
        }
        else
        {
            m_UpgradeBtn.isEnabled = true;
        }
    }
    
    private void SetResIcon()
    {
        // Icons are set with fixed goods ids in A, B, C order, and the extra labels are hidden.
        m_ResAIcon.InitGlobItem(31012);
        m_ResBIcon.InitGlobItem(31013);
        m_ResCIcon.InitGlobItem(31014);

        m_ExtraA.gameObject.SetActive(false);
        m_ExtraB.gameObject.SetActive(false);
        m_ExtraC.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击了升级按钮按钮
    /// </summary>
    private void OnClickUpgradeBtn()
    {
        // The dialog hides right after the request, without waiting for a reply.
        m_Control.RequestUpgradeGroup();

        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
