/*
 * Shows one child in the selection list, with a name label, a boy or girl icon and a button sprite
 * picked from the child's sex, and reports a click back to the ChildBag_ChildOption that filled
 * it.
 */
using UnityEngine;
using PrideLor.Client.Network.Child;

//DragpanelItem
public class ChildBag_ChildListItem : DragpanelItem
{
    [SerializeField]
    UISprite m_MaleChild = null;

    [SerializeField]
    UISprite m_FemaleChild = null;

    [SerializeField]
    UILabel m_ChildName = null;

    [SerializeField]
    UICheckboxExtern m_CheckBox = null;

    [SerializeField]
    UIImageButton m_Button = null;

    ChildAttr m_AttrInfo = null;

    ChildBag_ChildOption m_Ctrl = null;

    public void InitShowItem(ChildBag_ChildOption optionCtrl, ChildAttr attr)
    {
        // Both are kept only so OnClickItem can later hand this child back to the same controller.
        m_AttrInfo = attr;
        m_Ctrl = optionCtrl;

        UIUtils.LabelShow(m_ChildName, attr.StrChildName);

        UIUtils.SetActive(m_MaleChild, attr.IsBoy);
        UIUtils.SetActive(m_FemaleChild, !attr.IsBoy);

        if (m_Button != null)
        {
            // All four button states get the same sprite, so the button looks the same when
            // hovered or pressed.
            string sprite = attr.IsBoy ? "chat_hy_button" : "t_hongse_anniu";
            m_Button.target.spriteName = sprite;
            m_Button.normalSprite = sprite;
            m_Button.hoverSprite = sprite;
            m_Button.pressedSprite = sprite;
        }


        // A ChildID of 0 has its name label replaced by the fixed text "DefultBoyName" or
        // "DefultGrilNmae", chosen by sex.
        if (attr != null && attr.ChildID == 0)
        {
            string name = attr.IsBoy ? "DefultBoyName" : "DefultGrilNmae";
            UIUtils.LabelShow(m_ChildName, name);
        }
    }

    void OnClickItem()
    {
        if (m_Ctrl != null)
        {
            m_Ctrl.ChangeChildRefresh(m_AttrInfo);
        }
    }
}
