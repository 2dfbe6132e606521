/*
 * One zone row in a draggable list. It takes a LanternInstanceZoneBriefInfo as item data, shows
 * either the zone name or the fashion value the zone requires, and forwards clicks to the owning
 * LanternSection. SetItemCtrl stores that controller and roots the checkbox at the grid, so the
 * rows act as a radio group. RefreshItem relies on this to check the chosen zone and attach the
 * first-choice guide. While enabled, the row listens for guide steps and disables the chosen
 * zone's drag contents during the single-choose step.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class LanternMainSectionItem : DragablePanelItemBase
{
    [SerializeField]
    private UILabel m_LabelZone;

    [SerializeField]
    private UIDragPanelContents m_UIDragPanelContent;

    [SerializeField]
    private UICheckboxExtern m_CheckZone;

    [SerializeField]
    private UIImageButton m_BtnCloseZone;

    [SerializeField]
    private UILabel m_LabelFashionValue;

    [SerializeField]
    private GameObject m_GoFashionValue;

    [SerializeField]
    private Transform[] m_GuideTLBR;

    public override UIDragPanelContents DragPanelContents
    {
        get
        {
            return m_UIDragPanelContent;
        }
    }

    /// <summary>
    /// Zone index from the item data, or 0 when the data is missing or of another type; a 0
    /// therefore cannot tell zone 0 apart from no data.
    /// </summary>
    public byte ZoneId
    {
        get
        {
            byte idx = 0;
            LanternInstanceZoneBriefInfo info = m_ItemUIData as LanternInstanceZoneBriefInfo;
            if (info != null)
            {
                idx = info.m_ZoneIndex;
            }
            return idx;
        }
    }

    private LanternSection MainCtrl;

    public override void SetItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // MainCtrl becomes null if ctrl is not a LanternSection, which silences both clicks and
        // the guide.
        MainCtrl = ctrl as LanternSection;
        if (grid != null && m_CheckZone != null)
        {
            m_CheckZone.radioButtonRoot = grid.transform;
        }
    }
    /// <summary>
    /// The player's fashion value is widened to long before comparing; 800 against a requirement of
    /// 1000 hides the name and shows 1000. The close button is enabled only for an activated zone
    /// whose requirement the player meets. Missing data hides the row and logs an error.
    /// </summary>
    public override void RefreshItem()
    {
        LanternInstanceZoneBriefInfo info = m_ItemUIData as LanternInstanceZoneBriefInfo;
        if (info != null)
        {
            if (info.m_ZoneIndex == LanternData.m_ChoosedZone && MainCtrl != null)
            {
                MainCtrl.AttachSingleChooseFirstGuide(this.transform, m_GuideTLBR);
            }
            UIUtils.LabelShow(m_LabelZone, info.m_ZoneName);

            uint myFashionValue = CommonLogic.GetFashionValue();

            bool hasFashion = ((long)myFashionValue >= info.m_ZoneFashionValue);
            this.SetZoneFashionValue(hasFashion, info.m_ZoneFashionValue, m_LabelZone, m_GoFashionValue, m_LabelFashionValue);

            UIUtils.SetButtonEnable(m_BtnCloseZone, info.m_HasActivated && hasFashion);

            // Only the chosen zone's checkbox is checked here; other rows are left as they are.
            if (m_CheckZone != null && LanternData.m_ChoosedZone == info.m_ZoneIndex)
            {
                m_CheckZone.CheckedInstantly = true;
            }
        }
        else
        {
            UIUtils.SetActive(gameObject, false);
            Debug.LogError("LanternMainSectionItem.OnRefreshItem info can not be null");
        }
    }

    /// <summary>
    /// The listener is added and removed as a pair, so a disabled row receives no guide steps.
    /// </summary>
    public void OnEnable()
    {
        Messenger<LanternGuideSmallStep>.AddListener("LANTERN_GUIDE_ONGUIDE_STEP", OnStepGuide);
    }

    public void OnDisable()
    {
        Messenger<LanternGuideSmallStep>.RemoveListener("LANTERN_GUIDE_ONGUIDE_STEP", OnStepGuide);
    }
    
    public void OnClick()
    {
        if (MainCtrl != null)
        {
            MainCtrl.OnClickZone(this.ZoneId);
        }
    }

    /// <summary>
    /// The zone name and the fashion-value display are mutually exclusive.
    /// </summary>
    private void SetZoneFashionValue(bool hasFashion, int zoneFashion, Component zoneName, GameObject fashionValue, UILabel label)
    {
        if (hasFashion)
        {
            UIUtils.SetActive(zoneName, true);
            UIUtils.SetActive(fashionValue, false);
        }
        else
        {
            UIUtils.SetActive(zoneName, false);
            UIUtils.SetActive(fashionValue, true);
            UIUtils.LabelShow(label, zoneFashion.ToString());
        }
    }

    private void SetZoneBtn(bool unLock, Component openBtn, Component closeBtn)
    {
        UIUtils.SetActive(openBtn, unLock);
        UIUtils.SetActive(closeBtn, !unLock);
    }
    
    //引导时有1个列表项不可选
    private void OnStepGuide(LanternGuideSmallStep step)
    {
        // The row is disabled only when the step is SingleChooseFirst and this row is the chosen
        // zone; any other step re-enables every row.
        UIUtils.SetEnable(m_UIDragPanelContent, step != LanternGuideSmallStep.SingleChooseFirst || ZoneId != LanternData.m_ChoosedZone);
    }
}
