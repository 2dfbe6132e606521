/*
 * Shows one medal slot on the wearing page: the medal's icon, name, kind and lifetime text, a
 * highlight when it is currently shown, and a hook box in hook mode. A null MedalInfo makes an
 * empty slot, and the hook and highlight setters force themselves off for it. Clicks pass the
 * medal ID to the MedalUI_MedalEquip found among the parents in Start.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Medal;
using UnityEngine;

//佩戴界面控制元素====勋章
public class MedalUI_MedalEquipItem : DragpanelItem {
    [SerializeField]
    MedalGlodIcon m_medalIcon = null;

    [SerializeField]
    GameObject m_objHookGroup = null;

    [SerializeField]
    GameObject m_objHookPic = null;

    [SerializeField]
    UILabel m_txtName = null;

    [SerializeField]
    UILabel m_txtType = null;

    [SerializeField]
    UISprite m_picBackGround = null;

    [SerializeField]
    UISprite m_VipIconSprite = null;

    [SerializeField]
    UILabel m_TxtTime = null;

    MedalUI_MedalEquip m_Control = null;

    MedalInfo m_curMedalInfo = null;


    private bool m_IsVipReward;
    /// <summary>
    /// Setting the flag also shows or hides the VIP icon.
    /// </summary>
    public bool IsVipReward {
        set {
            m_IsVipReward = value;
            if (m_VipIconSprite != null) {
                m_VipIconSprite.gameObject.SetActive(m_IsVipReward);
            }
        }
        get { return m_IsVipReward; }
    }

    void Start() {
        GlobalFunc.SetFont(this.gameObject);
        m_Control = NGUITools.FindInParents<MedalUI_MedalEquip>(this.gameObject);
    }

    public void InitEquipItem(MedalInfo medalInfo) {
        m_curMedalInfo = medalInfo;
        m_medalIcon.InitIcon(medalInfo);

        if (medalInfo != null) {
            m_txtName.text = medalInfo.m_strName;
        } else {
            m_txtName.text = string.Empty;
        }

        if (m_TxtTime != null) {
            if (medalInfo == null) {
                m_TxtTime.text = string.Empty;
                return;
            }
            // States 0 and 1 pick different lifetime texts; any other value leaves the label's
            // earlier text in place.
            switch (medalInfo.m_nState) {
            case 0:
                m_TxtTime.text = SystemTips.GetTipsContent("Medal_LifeTimeCurVersion");
                break;
            case 1:
                m_TxtTime.text = SystemTips.GetTipsContent("Medal_LifeTimeForever");
                break;
            }
        }
    }

    public void SetEquipTitle(byte nType) {
        if (m_txtType != null) {
            // The kind text key is built from the byte, so kind 2 reads the Medal_Kind2 entry.
            m_txtType.text = SystemTips.GetTipsContent("Medal_Kind" + nType);
        }
    }

    public void SetCurMedalOnShow(bool isEnable) {
        if (m_curMedalInfo == null) {
            isEnable = false;
        }
        if (m_picBackGround != null) {
            if (isEnable) {
                // Only the colour channels change; the current alpha is kept.
                m_picBackGround.color = new Color(87f / 255f, 0f, 253f / 255f, m_picBackGround.color.a);
            } else {
                m_picBackGround.color = new Color(255f, 255f, 255f, m_picBackGround.color.a);
            }
        }
    }

    public void EnableHookIcon(bool isEnable) {
        if (m_curMedalInfo == null) {
            isEnable = false;
        }
        if (m_objHookPic != null) {
            m_objHookPic.SetActive(isEnable);
        }
    }

    public void EnableHookModel(bool isEnable) {
        if (m_curMedalInfo == null) {
            isEnable = false;
        }
        if (m_objHookGroup != null) {
            m_objHookGroup.SetActive(isEnable);
        }
    }

    /// <summary>
    /// m_Control is found in Start, so a click before Start runs, or with no MedalUI_MedalEquip
    /// parent, only logs an error.
    /// </summary>
    public void OnBtnClick() {
        if (m_curMedalInfo == null) {
            Debug.LogError("Medal_UseMedalItem OnBtnClick,m_curMedalInfo can not be null");
            return;
        }
        if (m_Control != null) {
            m_Control.ClickMedalItemHookBtn(m_curMedalInfo.m_nID);
        } else {
            Debug.LogError("Medal_UseMedalItem OnBtnClick,m_Control can not be null");
        }
    }

    /// <summary>
    /// Releases the icon's resources; hiding the slot is left to its owner.
    /// </summary>
    public void FreeResources() {
        m_medalIcon.FreeResources();
    }
}
