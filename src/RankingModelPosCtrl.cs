/*
 * One ranking display slot: it shows or hides its rank icon, stand base, title labels and click
 * collider together, and picks the icon sprite from the ranking type. It fills two title labels
 * from the entry's DisplayedDatas and passes clicks on to a caller-supplied handler. A caller sets
 * Info, Show and OnClickRankPlayer, then calls RefreshUI, because setting the properties alone
 * changes nothing on screen. Trans is the anchor that a player model is given when it is placed on
 * this slot.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Cloth;

public class RankingModelPosCtrl : MonoBehaviour
{
    [SerializeField]
    UISprite m_rankIcon;

    [SerializeField]
    UISprite m_standBase;

    [SerializeField]
    Transform m_trans;

    [SerializeField]
    BoxCollider m_box;

    [SerializeField]
    GameObject m_noneInfo;

    [SerializeField]
    UILabel m_title1;

    [SerializeField]
    UILabel m_title2;

    /// <summary>
    /// Anchor handed to a RankModel by RankingModelsCtrl.RefreshPage so that the model stands on
    /// this slot.
    /// </summary>
    public Transform Trans
    {
        get
        {
            return m_trans;
        }
    }

    /// <summary>
    /// Null for an empty slot; a non-null Info whose m_rankInfo is null marks a ranking type with
    /// no player, which RefreshUI shows through m_noneInfo.
    /// </summary>
    public RankModelTypeInfo Info
    {
        get;
        set;
    }

    /// <summary>
    /// Read only by RefreshUI, so a change takes effect on the next RefreshUI call.
    /// </summary>
    public bool Show
    {
        get;
        set;
    }

    public System.Action<RankModelTypeInfo> OnClickRankPlayer
    {
        get;
        set;
    }

    /// <summary>
    /// Applies Show to the collider and every widget, sets the icon from GetSpName (an empty name
    /// when Info is null or the type is not listed), and refreshes the titles last.
    /// </summary>
    public void RefreshUI()
    {
        UIUtils.ColliderEnable(m_box, Show);
        UIUtils.SetActive(m_rankIcon, Show);
        UIUtils.SetActive(m_standBase, Show);
        UIUtils.SetActive(m_title1, Show);
        UIUtils.SetActive(m_title2, Show);
        UIUtils.SpriteShow(m_rankIcon, GetSpName());
        // The placeholder appears only when the slot is visible and holds an Info whose m_rankInfo
        // is null.
        UIUtils.SetActive(m_noneInfo, Show && Info != null && Info.m_rankInfo == null);
        RefreshTitle();
    }

    private void RefreshTitle()
    {
        if (m_title1 == null || m_title2 == null)
        {
            return;
        }
        // Both labels are cleared first, so text from a slot's previous entry does not remain when
        // the new entry lacks data.
        m_title1.text = string.Empty;
        m_title2.text = string.Empty;
        if (Info == null || Info.m_rankInfo == null || Info.m_rankInfo.DisplayedDatas == null)
        {
            return;
        }
        List<string> datas = Info.m_rankInfo.DisplayedDatas;
        // Every branch needs at least two entries. For HonorDance, ["1234","Team"] gives "Team"
        // and "ID:1234"; StarCouple shows both entries in order; other types fill only the first
        // label, from datas[1].
        if (Info.m_rankType == RankingType.HonorDance)
        {
            if (datas.Count > 1 && datas[0] != null && datas[1] != null)
            {
                m_title1.text = datas[1];
                m_title2.text = "ID:" + datas[0];
            }
        }
        else if (Info.m_rankType == RankingType.StarCouple)
        {
            if (datas.Count > 1 && datas[0] != null && datas[1] != null)
            {
                m_title1.text = datas[0];
                m_title2.text = datas[1];
            }
        }
        else
        {
            if (datas.Count > 1 && datas[1] != null)
            {
                m_title1.text = datas[1];
            }
        }

    }

    void OnClickPlayer()
    {
        // Empty slots and no-player placeholders raise no click, because the handler is called
        // only when m_rankInfo is present.
        if (OnClickRankPlayer != null && Info != null && Info.m_rankInfo != null)
        {
            OnClickRankPlayer(Info);
        }
    }

    /// <summary>
    /// Maps the ranking type to an atlas sprite name and returns an empty string for a null Info or
    /// for any type not listed below.
    /// </summary>
    public string GetSpName()
    {
        string spName = string.Empty;
        if (Info != null)
        {
            switch (Info.m_rankType)
            {
                case RankingType.Collector:
                    spName = "ph_md_shoucangjia";
                    break;
                case RankingType.HonorDance: //舞团
                    spName = "ph_md_wutuan";
                    break;
                case RankingType.MedalPoints:
                    spName = "ph_md_xunzhang";
                    break;
                case RankingType.ShiningStar:
                    spName = "ph_md_shanliang";
                    break;
                case RankingType.ShopaHolic: // 购物达人
                    spName = "ph_md_xiaofei";
                    break;
                case RankingType.StarCouple:
                    spName = "ph_md_mingxing";
                    break;
                case RankingType.TrumpetKing:
                    spName = "ph_md_labawang";
                    break;
                case RankingType.UpgradeTopMan:
                    spName = "ph_md_shengjidaren";
                    break;
                case RankingType.CollectorWeek://周榜
                    spName = "ph_md_shengjidaweek";
                    break;
                case RankingType.ShiningStarWeek:
                    spName = "ph_md_shanliangweek";
                    break;
                case RankingType.MedalPointsWeek:
                    spName = "ph_md_xunzhangweek";
                    break;
                default:
                    spName = string.Empty;
                    break;
            }
        }
        return spName;
    }

}
