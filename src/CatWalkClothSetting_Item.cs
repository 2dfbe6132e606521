/*
 * Drives one slot of the outfit grid. The window sets the slot's state through InitItem,
 * EnableAddBtn, EnableMask and the VIP label methods, and ReleaseItem returns it to empty. A
 * filled slot photographs its outfit by redressing the window's shared model through
 * RenderHeadIconControl, and it keeps the cloth dictionary for the full-screen preview. For the
 * owner during Preparing, clicks open the item bag to create or change an outfit; otherwise they
 * fall back to the preview.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using System.Collections.Generic;
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Data.Tips;

public class CatWalkClothSetting_Item : MonoBehaviour
{
    [SerializeField]
    private CatWalkClothSetting_Control m_ClothSettingControl;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private RenderHeadIconControl m_RenderClothPhoto;
    [SerializeField]
    private GameObject m_objScoreNode;
    [SerializeField]
    private UILabel m_txtScore;
    [SerializeField]
    private GameObject m_objVipNode;
    [SerializeField]
    private UILabel m_txtVipLogo;
    [SerializeField]
    private GameObject m_picBGColor;
    [SerializeField]
    private GameObject m_picDisable;
    [SerializeField]
    private GameObject m_BtnDetail;
    [SerializeField]
    private GameObject m_BtnCreateSetting;
    [SerializeField]
    private GameObject m_HookCollider;
    /// <summary>
    /// Group byte of the outfit shown; it is 0 after release and is what gets sent to the server as
    /// the delete target.
    /// </summary>
    [SerializeField]
    private byte m_nIndexID;

    private Dictionary<ItemCloth_Type, CEquipItem> m_dicCloths = null;
    /// <summary>
    /// Set by InitItem and cleared by ReleaseItem; it gates the checkbox and selection.
    /// </summary>
    private bool m_isClothView = false;

    public bool IsClothView
    {
        get { return m_isClothView; }
    }

    public byte IndexID
    {
        get { return m_nIndexID; }
    }

    public bool IsBeChoose
    {
        get { return m_CheckBox.isChecked; }
    }

    void Start()
    {
        m_BtnCreateSetting.SetActive(false);
        m_CheckBox.gameObject.SetActive(false);
        m_objScoreNode.gameObject.SetActive(false);
        m_HookCollider.gameObject.SetActive(false);
    }

    /// <summary>
    /// The index is the group byte from CatWalkEquipData, used to look up this slot's clothes and
    /// score.
    /// </summary>
    public IEnumerator InitItem(byte nIndex, PlayerBase playerBase)
    {
        EnableAddBtn(false);
        m_nIndexID = nIndex;
        m_isClothView = true;
        m_CheckBox.gameObject.SetActive(false);
        m_BtnDetail.SetActive(false);
        m_BtnCreateSetting.SetActive(false);

        CatWalkClothGridInfo gtInfo = CatWalkEquipData.GetClothInfo(nIndex);
        Dictionary<ItemCloth_Type, CEquipItem> gtDicCloth = gtInfo.m_dicCloth;
        if (gtDicCloth != null)
        {
            bool hasChange = false;
            if (m_dicCloths == null)
            {
                m_dicCloths = gtDicCloth;
                hasChange = true;
            }
            else
            {
                // Dictionary.Equals is reference equality, so only a different instance counts as
                // a change. Getting the same instance again skips the re-render and only shows the
                // detail button.
                hasChange = !m_dicCloths.Equals(gtDicCloth);
                if (hasChange)
                {
                    m_dicCloths = gtInfo.m_dicCloth;
                }
            }

            if (hasChange)
            {
                if (m_RenderClothPhoto != null)
                {
                    // Rendering dresses the shared model, so slots must load one at a time.
                    IEnumerator itor = m_RenderClothPhoto.InitRenderHeadIcon(m_dicCloths, playerBase);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    // The score label is the tip text followed by the group's score.
                    m_txtScore.text = SystemTips.GetTipsContent("CatWalkClothSettingScoreTitle") + gtInfo.nScore.ToString();
                    m_objScoreNode.gameObject.SetActive(true);
                    m_picBGColor.SetActive(true);
                    m_BtnDetail.SetActive(true);
                }
                else
                {
                    m_objScoreNode.gameObject.SetActive(false);
                    Debug.LogError("CatWalkClothSetting_Item InitItem, m_RenderClothPhoto can not be null.");
                }
            }
            else
            {
                m_BtnDetail.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("CatWalClothSetting_Item InitItem, gtDicCloth can not be null.");
        }

        
    }
    public void ShowVipLogo(ushort nBegin,ushort nEnd)
    {
        // For example, 3 and 5 give VIP3-5.
        m_txtVipLogo.text = "VIP" + nBegin + "-"+ nEnd;
        m_objVipNode.gameObject.SetActive(true);

    }
    public void HideVipLogo()
    {
        m_objVipNode.gameObject.SetActive(false);
    }
    public void EnableAddBtn(bool isEnable)
    {
        // The slot's own collider is enabled exactly when the add button is hidden.
        collider.enabled = !isEnable;
        m_BtnCreateSetting.SetActive(isEnable);
    }

    /// <summary>
    /// Leaves the VIP label and the mask untouched; RefreshAllItems sets those again.
    /// </summary>
    public void ReleaseItem()
    {
        m_isClothView = false;
        if (m_RenderClothPhoto != null)
        {
            m_RenderClothPhoto.ReleaseRenderHeadIcon();
        }
        else 
        {
            Debug.LogError("CatWalkClothSetting_Item ReleaseItem, m_RenderClothPhoto can not be null.");
        }
        m_objScoreNode.gameObject.SetActive(false);
        m_CheckBox.gameObject.SetActive(false);
        m_BtnDetail.SetActive(false);
        m_BtnCreateSetting.SetActive(false);
        m_picBGColor.SetActive(false);
        m_HookCollider.gameObject.SetActive(false);
        m_nIndexID = 0;
        m_dicCloths = null;
    }

    void OnClickShowClothSetting()
    {
        m_ClothSettingControl.CallShowFullScreenPreview(m_dicCloths);
    }

    /// <summary>
    /// For the owner during Preparing, opens the item bag with this window as origin and 255 as the
    /// extra value, where the change handler passes the slot's group byte. Anyone else gets the
    /// preview, which for an empty slot has no clothes.
    /// </summary>
    void OnClickCreateClothSetting()
    {
        if (CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID) && CatWalkData.TimeStage == CatWalkTimeStage.Preparing)
        {
            // 打开Bag界面
            UIItemBagExData exData = new UIItemBagExData();
            exData.m_FromUIFlag = UIFlag.ui_catwalkclothsetting;
            exData.m_InitFlag = UIFlag.ui_catwalkclothsetting;
            exData.m_ObjExData = (byte)255;
            UIMgr.ShowUISync(UIFlag.ui_itembag, exData,UIFlag.ui_catwalkclothsetting);
        }
        else
        {
            OnClickShowClothSetting();
        }
    }

    void OnClickChangeClothSetting()
    {
        if (CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID) && CatWalkData.TimeStage == CatWalkTimeStage.Preparing)
        {
			UIItemBagExData exData = new UIItemBagExData();
			exData.m_FromUIFlag = UIFlag.ui_catwalkclothsetting;
			exData.m_InitFlag = UIFlag.ui_catwalkclothsetting;
			exData.m_ObjExData = m_nIndexID;
			UIMgr.ShowUISync(UIFlag.ui_itembag, exData,UIFlag.ui_catwalkclothsetting);
        }
        else
        {
            OnClickShowClothSetting();
        }
    }

    public void EnableMask(bool isEnable)
    {
        if (m_picDisable != null)
        {
            m_picDisable.gameObject.SetActive(isEnable);
        }
        else
        {
            Debug.LogError("CatWalkClothSetting_Item EnableItem, m_picDisable can not be null.");
        }
    }

    /// <summary>
    /// The hook collider follows the mode on every slot, but the checkbox only on filled slots.
    /// Entering the mode clears the ticks, so earlier selections never reach a delete.
    /// </summary>
    public void EnableEditorMode(bool isEnable)
    {
        m_HookCollider.gameObject.SetActive(isEnable);

        if(!IsClothView)
            return;

        if(isEnable)
            m_CheckBox.CheckedInstantly = false;
        m_CheckBox.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// Sets the tick without animation.
    /// </summary>
    public void EnableHook(bool isEnable)
    {
        m_CheckBox.CheckedInstantly = isEnable;
    }
}
