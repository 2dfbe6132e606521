/*
 * A grid item for one wedding dress that shows the dress name, its title effect and a texture
 * chosen by the main player's sex. A static event shared by every instance carries the clicked
 * item's transform, and each item turns its highlight on only when that transform is its own. A
 * click also tells WeddingRing_Control which dress to preview. SetOverlappedItemCtrl must run
 * before InitItem, which subscribes to the event. DestroyItem unsubscribes and releases the title
 * and texture.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Logic;

public class WeddingDress_Item : OverlappedItemBase {
    [SerializeField]
    UITexture               m_TexWeddingIcon;
    [SerializeField]
    UILabel                 m_LblName;
    [SerializeField]
    HornUIParam             m_Title;            // 称号效果
    [SerializeField]
    GameObject              m_SelectEffect;     // 选中效果

    [SerializeField]
    float                   m_TitleScale = 0.78f;

    /// <summary>
    /// Static, so one click notifies every subscribed item; each must unsubscribe in DestroyItem or
    /// its handler stays attached.
    /// </summary>
    static event Callback<Transform> m_SelectEvent;

    WeddingRing_Control     m_Contrl;
    Transform               m_Transf;
    Transform               m_Parent;
    CWeddingDressInfo       m_WeddingDressInfo;
    string                  m_SuitResName;

    public override void InitItem(object data) {
        m_Contrl.CurrentWeddingDressInfo = null;
        // Only InitItem subscribes, so a second InitItem without DestroyItem in between adds a
        // second handler.
        m_SelectEvent += OnDelegateSelect;
        m_WeddingDressInfo = (CWeddingDressInfo)data;
        FillData();
    }

    public override void RefreshItem() {
        FillData();
    }

    public override void DestroyItem() {
        m_SelectEvent -= OnDelegateSelect;
        if (m_Title != null) {
            m_Title.Release();
        }
        // Releases the texture with the same name and callback used to load it.
        if (m_WeddingDressInfo != null && !string.IsNullOrEmpty(m_SuitResName)) {
            IconLoader.ReleaseTexture(m_SuitResName, OnLoadIconFinished);
        }
        m_WeddingDressInfo = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid) {
        m_Contrl = ctrl as WeddingRing_Control;
        m_Transf = transform;
        if (grid != null) {
            m_Parent = grid.transform;
        }
    }

    /// <summary>
    /// Clears the highlight first, so a refresh hides the selection until the next click; null data
    /// is logged and nothing else is filled.
    /// </summary>
    void FillData() {
        // 重置
        UIUtils.SetActive(m_SelectEffect, false);

        // 数据判断
        if (m_WeddingDressInfo == null) {
            Debug.LogError("WeddingDressItem.weddingDressInfo can't be null.");
            return;
        }

        UIUtils.LabelShow(m_LblName, m_WeddingDressInfo.SuitName);

        if (m_Title != null) {
            CTitleInfo titleInfo = TitleDataMgr.GetTitleInfoByID(m_WeddingDressInfo.TitleID);
            if (titleInfo != null) {
                m_Title.ShowTitle(titleInfo.m_UIIconName, titleInfo.m_TitleEffectWidth, 1f, OnLoadTitleFinished);
            }
        }

        // 婚纱图片
        m_SuitResName = m_WeddingDressInfo.SuitResName(CommonLogic.GetMainPlayerSexType() == Sex_Type.Male);
        // Loads asynchronously; OnLoadIconFinished applies the texture when it arrives.
        IconLoader.LoadTextureAsync(m_SuitResName, OnLoadIconFinished);
    }

    /// <summary>
    /// Scales the position, start size, gravity and start speed of each child particle of the
    /// loaded title by m_TitleScale; with 0.78, a start size of 1.0 becomes 0.78.
    /// </summary>
    void OnLoadTitleFinished() {
        if (m_Title != null && m_Title.EffectTitle != null) {
            var particleSystems = m_Title.EffectTitle.GetComponentsInChildren<ParticleSystem>();
            if (particleSystems != null) {
                ParticleSystem childParticle = null;
                for (int i = 0; i < particleSystems.Length; i++) {
                    childParticle = particleSystems[i];
                    childParticle.transform.localPosition *= m_TitleScale;
                    childParticle.startSize *= m_TitleScale;
                    childParticle.gravityModifier *= m_TitleScale;
                    childParticle.startSpeed *= m_TitleScale;
                }
            }
        }
    }

    /// <summary>
    /// Ignores an empty name and sizes the texture with CommonFunc.GetTextureScale.
    /// </summary>
    void OnLoadIconFinished(string resName) {
        if (!string.IsNullOrEmpty(resName)) {
            Texture texIcon = IconLoader.GetTexture(resName);
            if (texIcon != null && m_TexWeddingIcon!=null)
            {
                m_TexWeddingIcon.mainTexture = texIcon;
                m_TexWeddingIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(texIcon);
            }
        }
    }

    void OnDelegateSelect(Transform trans) {
        UIUtils.SetActive(m_SelectEffect, trans == m_Transf);
    }

    /// <summary>
    /// Raises the event first so every item updates its highlight, then enables the preview button
    /// and passes this dress to the controller.
    /// </summary>
    void OnClickSelecteBtn() {
        if (m_SelectEvent != null) {
            m_SelectEvent(m_Transf);
        }
        if (m_Contrl != null) {
            m_Contrl.SetPreViewBtnState(true);
            m_Contrl.UpdateWeddingDress(m_WeddingDressInfo);
        }
    }
}
