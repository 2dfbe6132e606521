/*
 * Lays out the return-activity panel from top to bottom. InitData fills the title, time and
 * content labels, then places each element below the last by lowering a running y offset. The
 * offset starts at the title's own y, and each step subtracts a gap and the height of what was
 * just placed. The same offset then positions the reward grid, which is filled from a pooled
 * cache, and finally the share button under the last grid line.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// 回归活动-控制类
/// </summary>
public class ActivityUI_OldUserReturnControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActivityTitle;
    [SerializeField]
    private UILabel m_ActivityTime;
    [SerializeField]
    private UILabel m_ActivityContent;
    [SerializeField]
    private UIImageButton m_BtnShare;
    [SerializeField]
    private UISimpleGrid m_GridReward;
    [SerializeField]
    private GameObject m_PrefabRewardItem;
    [SerializeField]
    private float m_FontScale = 18.0f;
    [SerializeField]
    private Vector3 m_ShiftOffset;// 摆放物品的位置偏移

    private DragpanelItemCache<GlobUI_GoodsItem> m_GoodsItemCached;
    /// <summary>
    /// Running y position of the layout. It only decreases during InitData and is reset from the
    /// title at the start of each call.
    /// </summary>
    private float m_CurOffset;

    /// <summary>
    /// Builds the cache on first access, so InitData can use it without a separate setup step.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> GoodsItemCached
    {
        get
        {
            if (m_GoodsItemCached == null)
            {
                m_GoodsItemCached = new DragpanelItemCache<GlobUI_GoodsItem>(m_PrefabRewardItem, m_GridReward, m_ShiftOffset);
            }
            return m_GoodsItemCached;
        }
    }

    /// <summary>
    /// A null dataInfo leaves every label and position as it was.
    /// </summary>
    public void InitData(OldUserReturnInfo dataInfo)
    {
        Vector3 pos = Vector3.zero;
        if (dataInfo != null)
        {
            // The layout is measured from the title's current height, so moving the title in the
            // scene moves everything below it.
            m_CurOffset = m_ActivityTitle.cachedTransform.localPosition.y;
            m_ActivityTitle.text = dataInfo.m_strActivityTitle;
            m_ActivityContent.text = dataInfo.m_strActivityContent;
            // An end time of -1 means the activity has no end, so a fixed text is shown in place
            // of a date range.
            if (dataInfo.m_nEndTime == -1)
            {
                m_ActivityTime.text = SystemTips.GetTipsContent("Activity_OldUserReturn_TimeDes");
            }
            else
            {
                // The begin and end dates go into slots 1 and 2 of the tip parameters, read as
                // seconds since 1970 and formatted as year-month-day.
                string[] word = new string[3];
                word[1] = CommonFunc.GetDateTimeByUnsignedInt32From1970((uint)dataInfo.m_nBeginTime).ToString("yyyy-MM-dd");
                word[2] = CommonFunc.GetDateTimeByUnsignedInt32From1970((uint)dataInfo.m_nEndTime).ToString("yyyy-MM-dd");
                m_ActivityTime.text = SystemTips.GetTipsContent("Activity_OldUserReturn_TimeCD", word);
            }

            // Leaves a gap of two font heights between the title and the time label.
            m_CurOffset -= m_FontScale * 2f;
            pos = m_ActivityTime.cachedTransform.localPosition;
            pos.y = m_CurOffset;
            m_ActivityTime.cachedTransform.localPosition = pos;
            // Subtracts the time label's drawn height, its relativeSize scaled by its localScale.
            // For a relativeSize.y of 3 and a localScale.y of 18 that is 54, so the content label
            // starts below the text that was actually rendered.
            m_CurOffset -= Vector3.Scale(m_ActivityTime.relativeSize, m_ActivityTime.cachedTransform.localScale).y;

            m_CurOffset -= m_FontScale ;
            pos = m_ActivityContent.cachedTransform.localPosition;
            pos.y = m_CurOffset;
            m_ActivityContent.cachedTransform.localPosition = pos;
            m_CurOffset -= Vector3.Scale(m_ActivityContent.relativeSize, m_ActivityContent.cachedTransform.localScale).y;

            // Lowering by half a cell puts the grid's anchor at the centre of its first line,
            // since the grid is positioned by cell centres.
            m_CurOffset -= m_GridReward.CellHeight / 2f;
            pos = m_GridReward.transform.localPosition;
            pos.y = m_CurOffset;
            m_GridReward.transform.localPosition = pos;
            GoodsItemCached.ResetCache();
            GlobUI_GoodsItem tmpItem = null;
            // The currency cell is added only for a positive amount and comes before the item
            // cells.
            if (dataInfo.m_RewardItemWithCurrency.CurrencyValue > 0)
            {
                tmpItem = GoodsItemCached.OccupyItem();
                tmpItem.InitGlobItem((ItemNumerical_Type)dataInfo.m_RewardItemWithCurrency.CurrencyType, dataInfo.m_RewardItemWithCurrency.CurrencyValue);
            }
            for (int i = 0; i < dataInfo.m_RewardItemWithCurrency.m_listRewardItems.Count; i++)
            {
                tmpItem = GoodsItemCached.OccupyItem();
                tmpItem.InitGlobItem(dataInfo.m_RewardItemWithCurrency.m_listRewardItems[i]);
            }
            // The line count is the count divided by perLine, rounded up, as in the share row.
            int lineCount = (GoodsItemCached.ItemList.Count + m_GridReward.MaxPerLine - 1) / m_GridReward.MaxPerLine;
            // A full cell height per line is subtracted. For 4 items at 3 per line with
            // 100-high cells, that is 2 × 100 = 200.
            m_CurOffset -= lineCount * m_GridReward.CellHeight;
            // Two font heights of space between the last grid line and the share button.
            m_CurOffset -= m_FontScale * 2f;
            pos = m_BtnShare.transform.localPosition;
            pos.y = m_CurOffset;
            m_BtnShare.transform.localPosition = pos;
        }
    }
    /// <summary>
    /// Only sends the share request; nothing on the panel changes here.
    /// </summary>
    private void OnClickShareBtn(GameObject btn)
    {
        //发送分享故事消息
        ActivityMsgSender.SendShareStoryReq();
    }
}
