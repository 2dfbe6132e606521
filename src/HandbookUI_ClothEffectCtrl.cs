/*
 * Handles the handbook page for cloth effects. It toggles its library and detail preview together,
 * and it forwards close, help and cloth-effect clicks to the main handbook controller.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Cloth;

public class HandbookUI_ClothEffectCtrl: MonoBehaviour
{
    [SerializeField]
    private ClothEffect_LibraryCtrl mLibraryCtrl;
    [SerializeField]
    private ClothEffect_DetailPreview mDetailPreviewCtrl;
    [SerializeField]
    private HandbookUI_Ctrl m_MainUICtrl;
    [SerializeField]
    private UILabel m_LabelHelp;

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
        mDetailPreviewCtrl.Hide();

        if (bShow)
        {
            mLibraryCtrl.Show();
        }
        else
        {
            mLibraryCtrl.Hide();
        }
    }

    /// <summary>
    /// Unlike Show(false), this hides the two panels but leaves the page object itself active.
    /// </summary>
    public void Hide()
    {
        mLibraryCtrl.Hide();
        mDetailPreviewCtrl.Hide();
    }

    /// <summary>
    /// A null node is ignored, and the preview is drawn for the main player's gender.
    /// </summary>
    public void ShowDetailPreview(LinkedListNode<ClothEffectSuitData> suitDataNode)
    {
        if(suitDataNode != null)
        {
            mDetailPreviewCtrl.Show(suitDataNode, CommonLogicData.MainPlayer.RoleAttr.IsBoy);
        }
    }

    private void OnClickClose()
    {
        m_MainUICtrl.BackToMainUI();
    }

    private void OnClickHelpBtn()
    {
        // The help text is whatever the help label on this page holds.
        m_MainUICtrl.ShowHelp(m_LabelHelp.text);
    }

    private void OnClothEffectClick()
    {
        m_MainUICtrl.OpenClothEffect();
    }
}
