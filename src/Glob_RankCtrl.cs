/*
 * A panel listing rank rewards with a rule text and a rewards title. The caller sets the
 * properties and then calls Show. Show activates the object, refills the grid with RankInfos and
 * passes SpriteNamePatterns alongside, in the same string-array form that
 * Glob_RankItem.SetOverlappedItemCtrl parses. Closing hides the panel and invokes OnClose.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

public class Glob_RankCtrl : MonoBehaviour 
{
    [SerializeField]
    OverlappedGrid m_GridRankList = null;

    [SerializeField]
    UILabel m_LblRule = null;

    [SerializeField]
    UILabel m_LblRewardsTitle = null;

    /// <summary>
    /// Write-only: setting it turns the whole GameObject on or off.
    /// </summary>
    private bool IsShow
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// 排名规则
    /// </summary>
    public string Rule { get; set; }

    /// <summary>
    /// 要用的模式的sprite名称
    /// </summary>
    public string[] SpriteNamePatterns { get; set; }

    public IList<IRankRewardInfo> RankInfos { get; set; }

    /// <summary>
    /// 奖励标题
    /// </summary>
    public string RewardsTitle { get; set; }

    /// <summary>
    /// 主动隐藏RankGo回调
    /// </summary>
    public Callback OnClose { get; set; }

    public void Show()
    {
        IsShow = true;

        if(m_GridRankList != null)
        {
            m_GridRankList.RefreshGrid(RankInfos, SpriteNamePatterns, null);
        }

        // The rule is shown even when null, while the rewards title is skipped when null, so a
        // previous title stays visible.
        UIUtils.LabelShow(m_LblRule, Rule);

        if(RewardsTitle != null)
        {
            UIUtils.LabelShow(m_LblRewardsTitle, RewardsTitle);
        }
    }

    void OnClickClose()
    {
        // Hides before the callback runs, so OnClose sees the panel already inactive.
        IsShow = false;

        if(OnClose != null)
        {
            OnClose();
        }
    }
}
