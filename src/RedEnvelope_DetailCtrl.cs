/*
 * Fills the red envelope detail panel from a server detail result. Init and the return click hide
 * it, and ShowDetail shows the sender, the total amount and the currency icon, then lists every
 * recipient through a pooled item cache with the largest share first. The amount label must be
 * written before SetMoneyIcon, because that method measures the label's text to place the icon.
 * The cache is reset before rows are taken, so rows from an earlier display are reused rather than
 * added to.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
/// <summary>
/// RedEnvelope_DetailCtrl,红包详情
/// </summary>

public class RedEnvelope_DetailCtrl : MonoBehaviour
{ 
    [SerializeField]
    private UILabel m_LabelFrom;

    [SerializeField]
    private UILabel m_LabelMoneyCount;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_Preb;

    [SerializeField]
    private UISprite m_SprMoneyIcon;


    /// <summary>
    /// Created on first use from m_Preb and m_SimpleGrid, so both must be assigned before
    /// ShowDetail runs.
    /// </summary>
    private DragpanelItemCache<RedEnvelope_DetailItem> m_ItemCache;

    /// <summary>
    /// 控件缓存
    /// </summary>
    private DragpanelItemCache<RedEnvelope_DetailItem> ItemCache
    {
        get
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<RedEnvelope_DetailItem>(m_Preb, m_SimpleGrid);
            }
            return m_ItemCache;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    { 
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示红包详情
    /// </summary>
    /// <param name="msg"></param>
    public void ShowDetail(GameMsg_S2C_GetRedEnvelopeDetailResult msg)
    {
        gameObject.SetActive(true);
        // This is a sprite name, not display text; it goes to the header icon and to every row.
        string money_type = GetMoney((Money_Type)msg.m_MoneyType);
        m_LabelFrom.text = CheckSenderName(msg.m_strSenderName);
        // The trailing spaces are part of the text that SetMoneyIcon measures, so they widen the
        // span the icon offset is computed from.
        m_LabelMoneyCount.text = SystemTips.GetTipsContent("RedEnvelope_MoneyAmount", new string[] { string.Empty, msg.m_MontyAmount.ToString() + "     " });
        SetMoneyIcon(money_type);
        ItemCache.ResetCache();
        List<RedEnvelope_PlayerDetailInfo> new_list = GetSortList(msg.m_ListPlayerDetailInfo);
        for (int i = 0; i < new_list.Count; i++)
        {
            RedEnvelope_DetailItem item = ItemCache.OccupyItem();
            // OccupyItem can return null, and that entry then gets no row.
            if (item != null)
            {
                // i == 0 marks the entry that GetSortList moved to the front as the leader row.
                item.InitItem(new_list[i], i == 0, money_type);
            }
        }
     }

    /// <summary>
    /// 设置金钱图片并设置位置
    /// </summary>
    /// <param name="spriteName"></param>
    public void SetMoneyIcon(string spriteName)
    {
        m_SprMoneyIcon.spriteName = spriteName;
        m_SprMoneyIcon.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SprMoneyIcon.atlas, spriteName);
        float text_size = m_LabelMoneyCount.font.CalculatePrintedSize(m_LabelMoneyCount.text, m_LabelMoneyCount.supportEncoding, m_LabelMoneyCount.symbolStyle).x * m_LabelMoneyCount.cachedTransform.localScale.x;
        // Half the gap between the text width and the icon width. For example, text 100 wide and
        // an icon scale of 20 give an offset of 40 to the right of the label origin, and the icon
        // also moves 1 unit up.
        float offset = (text_size - m_SprMoneyIcon.cachedTransform.localScale.x) * 0.5f;
        m_SprMoneyIcon.cachedTransform.localPosition = m_LabelMoneyCount.cachedTransform.localPosition + offset * Vector3.right + Vector3.up;
    }

    /// <summary>
    /// 获取排序后的列表，排序方式为最佳手气在前，其他按列表顺序排列
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<RedEnvelope_PlayerDetailInfo> GetSortList(List<RedEnvelope_PlayerDetailInfo> list)
    {
        List<RedEnvelope_PlayerDetailInfo> new_list = new List<RedEnvelope_PlayerDetailInfo>();
        RedEnvelope_PlayerDetailInfo lucky_info = null;
        // Only a strictly larger amount replaces the current pick, so the first of several equal
        // maximums is kept. For example, amounts 5, 9, 9, 2 pick the first 9 and return 9, 5, 9,
        // 2. An empty list returns an empty list.
        if (list.Count > 0)
        {
            lucky_info = list[0];
            for (int i = 0; i < list.Count; i++)
            {
                if (lucky_info.m_MoneyAmount < list[i].m_MoneyAmount)
                {
                    lucky_info = list[i];
                }
            }
        }
        if (lucky_info != null)
        {
            // Remove works on the list passed in, so the caller's list loses the lucky entry; the
            // remaining entries keep their order.
            list.Remove(lucky_info);
            new_list.Add(lucky_info);
        }
        new_list.AddRange(list);
        return new_list;

    }

    private void OnClickReturn()
    {
        Init();
    }


    /// <summary>
    /// 获得金钱图标
    /// </summary>
    /// <param name="moneyType"></param>
    /// <returns></returns>
    private string GetMoney(Money_Type moneyType)
    {
        if (moneyType == Money_Type.GoldCoin)
        {
            return "shangcheng_quan";
        }
        else if (moneyType == Money_Type.MB)
        {
            return "shangcheng_M";
        }
        // Any money type other than GoldCoin and MB gets this third sprite.
        return "shangcheng_M_bd";
    }

    /// <summary>
    /// 确认投放人的名字，空返回默认名称
    /// </summary>
    /// <param name="senderName"></param>
    /// <returns></returns>
    private string CheckSenderName(string senderName)
    {
        if (string.IsNullOrEmpty(senderName))
        {
            return SystemTips.GetTipsContent("RedEnvelope_NoName");
        }
        return senderName;
    }
    
}
