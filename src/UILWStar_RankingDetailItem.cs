/*
 * One row of the ranking list. It shows a role's name, charm value, people limit and a title icon
 * chosen by charm level. Clicking a row opens the shared option panel beside it. The title comes
 * from an atlas sprite or from a particle effect loaded asynchronously. Each refresh clears the
 * previous title instance first, so a row reused for another role does not keep the old title.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_RankingDetailItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_RoleName;

    [SerializeField]
    private UISprite m_CharmLevel;

    [SerializeField]
    private UILabel m_CharmValue;

    [SerializeField]
    private UILabel m_PeopleLimit;

    [SerializeField]
    private Transform m_TitleParent;


    [SerializeField]
    private DragablePanelItemShow m_ItemShow;

    private LWStarRankingInfo m_RankingInfo;
    private GameObject m_TitleGameObj;
    private string m_TitleName;
    private UILWStar_RankingDetailScan m_Scan;
    /// <summary>
    /// Destroys any instantiated title effect and releases the effect named in m_TitleName with the
    /// same callback it was loaded with, then clears both fields.
    /// </summary>
    public override void OnHideItem()
    {
        base.OnHideItem();
        if (m_TitleGameObj != null)
        {
            UnityEngine.Object.Destroy(m_TitleGameObj);
            m_TitleGameObj = null;
        }


        if (!string.IsNullOrEmpty(m_TitleName))
        {
            EffectLoader.ReleaseEffect(m_TitleName,
                 new PrideLor.Client.Common.Callback<string>(this.OnLoadTransformTitle));
            m_TitleName = null;
        }
    }

    /// <summary>
    /// TL and BR mark the visible area for the drag panel display; Scan is the shared option panel
    /// this row opens.
    /// </summary>
    public void InitItem(LWStarRankingInfo data, Transform TL, Transform BR,UILWStar_RankingDetailScan Scan)
    {
        InitItem(data);
        if (m_ItemShow != null)
        {
            m_ItemShow.InitItem(TL,BR);
        }
        m_Scan = Scan;
    }

    private void InitItem(LWStarRankingInfo data)
    {
        m_RankingInfo = data;
        RefreshItem();
    }


    /// <summary>
    /// Calls OnHideItem first to drop the previous title. It then maps charm level to a title ID,
    /// and the title ID to its icon source. Charm level also gives the people limit; that label is
    /// left as it was when no charm data is found.
    /// </summary>
    private void RefreshItem()
    {
        if (m_RankingInfo!=null)
        {
            OnHideItem();

            UIUtils.LabelShow(m_RoleName, m_RankingInfo.mRoleName);
            uint titleID = StaticData.LWStarDataMgr.GetTitleIDByCharmLv(m_RankingInfo.mCharmLevel);

            var titleInfo = StaticData.TitleDataMgr.GetTitleInfoByID(titleID);

            if (titleInfo != null && m_CharmLevel != null)
            {
                // Atlas titles show the sprite at the scale GlobalFunc gives for it in that atlas.
                if (titleInfo.m_UIIconName.GetFlagType == PrideLor.Client.Data.Title.TitleResFrom.FromAtlas)
                {
                    m_CharmLevel.gameObject.SetActive(true);
                    m_CharmLevel.spriteName = titleInfo.m_UIIconName.m_strName;
                    m_CharmLevel.transform.localScale = GlobalFunc.SpriteScale(m_CharmLevel.atlas, titleInfo.m_UIIconName.m_strName);
                }
                else  if (titleInfo.m_UIIconName.GetFlagType == PrideLor.Client.Data.Title.TitleResFrom.FormParticle)
                {
                    m_CharmLevel.gameObject.SetActive(false);
                    EffectLoader.LoadEffectAsync(titleInfo.m_UIIconName.m_strName, new PrideLor.Client.Common.Callback<string>(this.OnLoadTransformTitle));
                }
            }

            UIUtils.LabelShow(m_CharmValue, m_RankingInfo.mCharmValue);

            var charmData = StaticData.LWStarDataMgr.GetCharmByCharmLv(m_RankingInfo.mCharmLevel);
            if (charmData!=null)
            {
                UIUtils.LabelShow(m_PeopleLimit, charmData.PeopleLimit);
            }
        }
    }

    /// <summary>
    /// Runs after the async load. The instance goes under m_TitleParent at z = -1 with unit scale,
    /// keeps the source's rotation, and is moved with its children to the UI layer. Nothing is
    /// created when the source is not found.
    /// </summary>
    void OnLoadTransformTitle(string assetName)
    {
        var go = EffectLoader.GetEffectSource(assetName);

        if (go != null)
        {
            m_TitleGameObj = GameObject.Instantiate(go) as GameObject;
            m_TitleGameObj.transform.parent = m_TitleParent;
            m_TitleGameObj.transform.localPosition = new Vector3(0, 0, -1);
            m_TitleGameObj.transform.localScale = Vector3.one;
            m_TitleGameObj.transform.localRotation = go.transform.localRotation;
            PrideLor.Client.Common.CommonFunc.SetLayer(m_TitleGameObj, PrideLor.Client.Common.GameLayer.UI, true);

            UIUtils.SetActive(m_CharmLevel, false);
        }
    }

    /// <summary>
    /// Passes this row's transform so the panel can line up with the clicked row.
    /// </summary>
    void OnClickScanInfo()
    {
        if (m_Scan != null)
        {
            m_Scan.OnShow(transform, m_RankingInfo);
        }
    }

}
