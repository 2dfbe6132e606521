/*
 * One reward-rule row: a rank or rank range, drawn as a sprite for single top ranks and as a label
 * otherwise, plus the row grid of its rewards.
 */
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingRewardItem : MonoBehaviour
{
    [SerializeField]
    UISprite m_RankSprite; // 名次图片
    [SerializeField]
    UILabel m_RankLabel;//名次

    [SerializeField]
    RankingRulesRowGrid m_RowGrid;


    public void InitItem(CRankingRewardsInfo item)
    {
        if (item != null)
        {
            // A single rank below 4 uses a sprite, so rank 2 shows "pf_2"; rank 7 shows "7" and
            // the range 4–10 shows "4-10" in the label.
            if (item.LevelStart == item.LevelEnd && item.LevelStart < 4)
            {
                m_RankSprite.spriteName = "pf_" + item.LevelStart;
                m_RankSprite.MakePixelPerfect();
                m_RankLabel.gameObject.SetActive(false);
                m_RankSprite.gameObject.SetActive(true);
            }
            else
            {
                string strRank = string.Empty;
                if (item.LevelStart == item.LevelEnd)
                {
                    strRank = item.LevelStart.ToString();

                }
                else
                {
                    strRank = item.LevelStart.ToString() + "-" + item.LevelEnd.ToString();
                }
                m_RankLabel.text = strRank;
				m_RankSprite.gameObject.SetActive(false);
                m_RankLabel.gameObject.SetActive(true);
            }

            // BindMBill is passed as the row grid's coin amount and Money as its money amount.
            m_RowGrid.RefreshGrid(item.RewardInfoList, item.BindMBill, item.Money);
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
}
