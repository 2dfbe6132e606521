/*
 * Fills the mall-share activity page from AllActivityData.m_MallShareActivitiInfo: the date range,
 * title and description, then a list of reward tier items placed below the description.
 * InitChargeReward estimates a starting y from the description's printed size, stores it in
 * m_MallRewardPos, and then calls SetRewardLevInfo. That method places each tier item at the
 * current value of m_MallRewardPos. The public SetMallRewardPos lowers that shared position by a
 * given offset.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Activity;

public class ActivityUI_MallShare : MonoBehaviour
{
    #region UI Component
    /// <summary>
    /// 活动时间
    /// </summary>
    [SerializeField]
    UILabel m_ActiveTime;

    /// <summary>
    /// 活动标题
    /// </summary>
    [SerializeField]
    UILabel m_ActiveTitle;

    /// <summary>
    /// 活动描述
    /// </summary>
    [SerializeField]
    UILabel m_ActiveContent;

    /// <summary>
    /// 节点标题
    /// </summary>
    [SerializeField]
    UILabel m_TitleReward;

    /// <summary>
    /// item节点的父
    /// </summary>
    [SerializeField]
    Transform m_Parent;

    /// <summary>
    /// 位置偏移
    /// </summary>
    [SerializeField]
    Vector3 m_OrgPosition;

    [SerializeField]
    UIDraggablePanel m_RewardPanel;

    /// <summary>
    /// 节点的列表
    /// </summary>
    [SerializeField]
    UISimpleGrid m_RewardLevGrid;

    /// <summary>
    /// 节点标题
    /// </summary>
    [SerializeField]
    GameObject m_RewardLevTitle;

    /// <summary>
    /// 每个节点节点
    /// </summary>
    [SerializeField]
    GameObject m_RewardLevPrefab;
    #endregion

    /// <summary>
    /// This is the position at which tier items are placed. InitChargeReward resets it, and
    /// SetMallRewardPos moves it down.
    /// </summary>
    public Vector3 m_MallRewardPos = Vector3.zero;

    private DragpanelItemCache<ShareUI_MallRewardItem> m_ItemCache = null;

    #region UI Logic

    public void InitChargeReward(bool reposition)
    {
        CMallShareActivityInfo info = AllActivityData.m_MallShareActivitiInfo;

        if (info==null)
        {
            Debug.LogError("Init mall share ui failed.No data can be used.");
            return;
        }

        // Start and end times are converted with the 1970-based helper and shown as yyyy-MM-dd.
        m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime",
            null,
            CommonFunc.GetDateTimeByInt32From1970((int)info.m_MallShareInfo.m_nStartTime).ToString("yyyy-MM-dd"),
                CommonFunc.GetDateTimeByInt32From1970((int)info.m_MallShareInfo.m_nEndTime).ToString("yyyy-MM-dd"));

        m_ActiveTitle.text = info.m_MallShareInfo.m_strTitle;
        m_ActiveContent.text = info.m_MallShareInfo.m_strContent;

        // The tier title object is added to the grid on every call, and its scale is forced to 1.
        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1f,1f,1f);

        //活动描述的高度
        int nTotalWidth = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_ActiveContent.text, false, UIFont.SymbolStyle.None).x * m_ActiveContent.cachedTransform.localScale.x);
        //需要的行数
        int nLines = nTotalWidth / m_ActiveContent.lineWidth;
        // The line count uses integer division, and is then multiplied by the whole part of the
        // label's y scale. For example, a scaled width of 1000 with lineWidth 300 gives 3 lines; a
        // y scale of 20 turns that into 60.
        nLines *= (int)m_ActiveContent.cachedTransform.localScale.y;

        // Only y is derived. The x and z values keep their serialized values.
        m_OrgPosition.y = -nLines;

        m_MallRewardPos = m_OrgPosition;

        // The reward title is placed 0.6 of its y scale below the start. For example, a start of
        // -60 with a scale of 20 puts it at y -72. The title keeps its own x and takes z from the
        // start position.
        m_TitleReward.cachedTransform.localPosition = new Vector3(m_TitleReward.cachedTransform.localPosition.x,
            m_MallRewardPos.y - m_TitleReward.cachedTransform.localScale.y*0.6f,m_MallRewardPos.z);

        SetRewardLevInfo(reposition);
    }

    /// <summary>
    /// Only offset.y is used. For example, a position of -60 with an offset of 240 becomes -300.
    /// </summary>
    public void SetMallRewardPos(Vector3 offset)
    {
        Vector3 vPos = m_MallRewardPos;
        vPos.y -= offset.y;
        m_MallRewardPos = vPos;
    }
    #endregion

    #region Item info
    /// <summary>
    /// 列表布局
    /// </summary>
    void SetRewardLevInfo(bool reposition)
    {
        // The cache is created on first use and reset on every call, so earlier tier items are
        // handed out again before any new ones are made.
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<ShareUI_MallRewardItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        CMallShareActivityInfo info = AllActivityData.m_MallShareActivitiInfo;

        if (info != null)
        {
            for (int i = 0; i < info.m_MallShareInfo.m_RewordList.Count; i++)
            {
                var newItem = m_ItemCache.OccupyItem();

                if (newItem != null)
                {
                    // Each item is moved under m_Parent, placed at the current m_MallRewardPos
                    // with unit scale, and handed its reward entry cast to RewardItemMall.
                    newItem.transform.parent = m_Parent;
                    newItem.transform.localPosition = m_MallRewardPos;
                    newItem.transform.localScale = new Vector3(1f, 1f, 1f);
                    newItem.SetRewardLevItem((RewardItemMall)info.m_MallShareInfo.m_RewordList[i], this);
                }
            }

            // The scroll panel is reset only on request, so a refresh can keep the current scroll
            // position.
            if (reposition)
            {
                m_RewardPanel.ResetPosition();
            }
        }
        else
        {
            Debug.LogError("Init mall share reward failed.No data can be used.");
        }
    }
    #endregion
}
