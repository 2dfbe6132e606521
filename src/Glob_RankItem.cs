/*
 * One row of a rank reward list: a rank shown as a sprite or a label, plus a nested grid of
 * rewards. SetOverlappedItemCtrl supplies two tips keys, one for a single rank and one for a
 * range. SetIndex formats the rank through one of them and uses the result as a sprite name when
 * the atlas has it. Otherwise it falls back to a text label. RefreshRewards rebuilds the nested
 * grid only when the list reference changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class Glob_RankItem : OverlappedItemBase
{
    /// <summary>
    /// Marks an open-ended rank bound; ParseIndex shows it as localized text instead of the number.
    /// </summary>
    const int INFINITY = -1;

    [SerializeField]
    UISprite m_SprRank = null;

    [SerializeField]
    UILabel m_LblRank = null;   // 当没有Sprite的时候才会用到UILabel.
    [SerializeField]
    OverlappedGrid m_RewardGrid = null;

    [SerializeField]
    UIOverlappedContents m_Content = null;
    public override UIOverlappedContents OverlappedContents
    {
        get 
        {
            return m_Content;
        }
    }
    IRankRewardInfo m_Data = null;
    /// <summary>
    /// The list last given to the reward grid; it is compared by reference to decide between a
    /// rebuild and a state refresh.
    /// </summary>
    IList<object> m_RewardList;

    string m_SinglePattern;//例如：1
    string m_FromToPattern;//例如：2~4
    /// <summary>
    /// object一定为:IRankRewardInfo
    /// </summary>
    /// <param name="data"></param>
    public override void InitItem(object data)
    {
        // Data that is not IRankRewardInfo becomes null and takes the placeholder path in
        // RefreshItem.
        m_Data = data as IRankRewardInfo;
        RefreshItem();
    }
    
    public override void RefreshItem()
    {
        if(m_Data != null)
        {
            SetIndex(m_Data.Begin, m_Data.End);
            RefreshRewards(m_Data.RewardList);
        }
        else
        {
            // With both bounds -1, SetIndex takes the single pattern, and the SetRankIndex call
            // below then forces the label on with empty content.
            SetIndex(INFINITY, INFINITY);
            SetRankIndex(null, true);
            RefreshRewards(null);
        }
    }
    public override void DestroyItem()
    {
        // Clearing this means the next RefreshRewards rebuilds even if it receives the same list
        // reference.
        m_RewardList = null;
    }

    /// <param name="ctrl">
    /// MUST be Array of string, [单一名称模式，From~To模式]
    /// </param>
    /// <param name="grid"></param>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // A non-array controller keeps the earlier patterns; an array of length 1 sets only the
        // single-rank pattern.
        string[] patterns = ctrl as string[];
        if(patterns != null)
        {
            if(patterns.Length > 0)
                m_SinglePattern = patterns[0];
            if(patterns.Length > 1) 
                m_FromToPattern = patterns[1];
        }
    }

    protected void RefreshRewards(IList<object> rewards)
    {
        if(m_RewardGrid != null)
        {
            // Reference comparison only: a list changed in place triggers RefreshState, not a
            // rebuild.
            if(m_RewardList != rewards)
            {
                m_RewardList = rewards;
                m_RewardGrid.RefreshGrid(m_RewardList, m_Content, null);
            }
            else
            {
                m_RewardGrid.RefreshState();
            }
        }
    }

    protected virtual void SetIndex(int begin, int end)
    {
        // Ranks 2 to 4 use the range pattern with "2" and "4"; rank 1 alone uses the single
        // pattern with "1" and "1". The formatted text is then tried as a sprite name.
        string index = SystemTips.GetTipsContent(begin == end ? m_SinglePattern : m_FromToPattern, ParseIndex(begin), ParseIndex(end));

        // Without a sprite, an atlas, or a sprite of that name in the atlas, the label path is
        // used.
        if(m_SprRank == null || m_SprRank.atlas == null || m_SprRank.atlas.GetSprite(index) == null)
        {
            index = null;   // 找不到Sprite的时候，认为其为空.
        }

        if (!string.IsNullOrEmpty(index))
        {
            UIUtils.SetActive(m_LblRank, false);
            UIUtils.SetActive(m_SprRank, true);
            UIUtils.SpriteShow(m_SprRank, index);            
        }
        else
        {            
            string format = null;
            // The open end is checked first, so begin -1 and end -1 also choose All_RankLast, not
            // the single-rank form.
            if (end == INFINITY)
            {
                format = "All_RankLast";    // 某某名开外
            }
            else if (begin == end)
            {
                // 某某名
                format = ParseIndex(begin);
            }
            else
            {
                // 某某到某某名
                format = "All_RankBetween";
            }

            // Both parsed bounds are passed whichever format was chosen; begin 5, end -1 gives
            // All_RankLast with "5" and the infinity text.
            UIUtils.LabelShow(m_LblRank, format, ParseIndex(begin), ParseIndex(end));
            UIUtils.SetActive(m_LblRank, true);
            UIUtils.SetActive(m_SprRank, false);
        }
    }

    string ParseIndex(int index)
    {
        return index != INFINITY ? index.ToString() : SystemTips.GetTipsContent("All_RankInfinity");
    }

    /// <summary>
    /// Switches directly between label and sprite without any atlas lookup, so isTxt false with an
    /// unknown name still shows the sprite.
    /// </summary>
    protected void SetRankIndex(string rankIndex, bool isTxt)
    {
        if (isTxt)
        {
            UIUtils.SetActive(m_LblRank, true);
            UIUtils.SetActive(m_SprRank, false);
            UIUtils.LabelShow(m_LblRank, rankIndex);
        }
        else
        {
            UIUtils.SetActive(m_SprRank, true);
            UIUtils.SetActive(m_LblRank, false);
            UIUtils.SpriteShow(m_SprRank, rankIndex);
        }
    }
}
