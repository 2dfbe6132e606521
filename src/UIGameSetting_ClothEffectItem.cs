/*
 * A clickable entry in a drag panel list of cloth-effect levels. SetItemInfo stores the level, the
 * label text, the owning settings control and the FSM, and must run before any click, because the
 * click handler uses the FSM and the control it stored. A click sends "OnClick" to the FSM and
 * then asks the control to refresh with this item's level.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class UIGameSetting_ClothEffectItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_lblItemText;

    private int m_nLevel = 0;

    private UIGameSetting_Control m_UIGS_Control;
    private PlayMakerFSM m_FSM;


    public UILabel LabelItem
    {
        get { return m_lblItemText; }
    }

    /// <summary>
    /// 设置 ItemInfo
    /// </summary>
    /// <param name="level"></param>
    /// <param name="nItemName"></param>
    public void SetItemInfo(int level, string nItemName, UIGameSetting_Control uiGS_Control, PlayMakerFSM fsm)
    {
        m_nLevel = level;
        m_lblItemText.text = nItemName;
        m_UIGS_Control = uiGS_Control;
        m_FSM = fsm;
    }

    private void OnClickChangeEffect()
    {
        m_FSM.SendEvent("OnClick");
        m_UIGS_Control.RefreshClothEffectItem(m_nLevel);
    }
}
