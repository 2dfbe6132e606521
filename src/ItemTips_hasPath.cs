/*
 * Shows an item's name and intro and builds a scrollable list of ways to get it, parsed from the
 * item's m_strAnimation string. The owner sets ItemInfo, PreWnd, CloseUIArray and JumpAction, then
 * calls RefreshUI, which fills the labels and runs InitJumpList. InitJumpList calls
 * AnalysisJumpParam, which turns each comma-separated entry into an ItemTips_jumpData through
 * GetJumpDataFromStr, and gives each entry a pooled ItemTips_jumpItem row. A clicked row's jump
 * control is passed out through JumpAction. PreWnd and CloseUIArray are copied into the data when
 * the string is parsed, so they must be set before RefreshUI.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

/// <summary>
/// 获取途径来源界面
/// </summary>
public class ItemTips_hasPath : MonoBehaviour
{
    /// <summary>
    /// Marker that starts the path section in m_strAnimation; only its first occurrence is read, up
    /// to the next ';' or the end of the string.
    /// </summary>
    private const string JUMP_FUCTION = "j:";   //获取途径
    /// <summary>
    /// Must equal the length of JUMP_FUCTION, because it is added to the marker's index to reach
    /// the first character after it.
    /// </summary>
    private const int FUNCTION_LENGTH = 2;     //方法名长度（j:固定长度2）

    [SerializeField]
    private UILabel m_title;  //物品名称
    [SerializeField]
    private UILabel m_tips;   //说明
    [SerializeField]
    private GameObject m_jumpItemTemplate;  //获取途径跳转模板
    [SerializeField]
    private UISimpleGrid m_grid;  //获取途径Grid
    [SerializeField]
    private UIDraggablePanel m_dragPanelJumpPath; //获取途径父拖页
    [SerializeField]
    private UIDraggablePanel m_dragPanelTips; //说明拖页

    private DragpanelItemCache<ItemTips_jumpItem> m_ItemCache; //跳转模板的缓存池
    private List<ItemTips_jumpData> m_jumpDataList;  //跳转数据列表

    /// <summary>
    /// 物品信息数据
    /// </summary>
    public CItemInfo ItemInfo { get; set; }

    /// <summary>
    /// 前一个界面
    /// </summary>
    public UIFlag PreWnd { get; set; }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public UIFlag[] CloseUIArray { get; set; }

    /// <summary>
    /// 处理跳转回调
    /// </summary>
    public Callback<ItemTips_jump> JumpAction { get; set; }

    // Use this for initialization
    void Start()
    {
        // The template is only the source for pooled rows, so it stays hidden itself.
        UIUtils.SetActive(m_jumpItemTemplate, false);
    }

    /// <summary>
    /// 刷新物品信息
    /// </summary>
    public void RefreshUI()
    {
        if (ItemInfo == null)
        {
            return;
        }

        UIUtils.LabelShow(m_title, ItemInfo.m_strName);
        if (null != m_tips)
        {
            m_tips.text = ItemInfo.m_strIntro;

            if (m_dragPanelTips != null)
            {
                m_dragPanelTips.ResetPosition();
            } 
        }

        InitJumpList();
    }

    /// <summary>
    /// 解析跳转
    /// </summary>
    private void InitJumpList()
    {
        if (null != m_dragPanelJumpPath)
        {
            m_dragPanelJumpPath.ResetPosition();
        }
        if (m_ItemCache == null)
        { 
            m_ItemCache = new DragpanelItemCache<ItemTips_jumpItem>(m_jumpItemTemplate, m_grid);
        }
        else
        {
            // Later refreshes reuse the same cache and reset it before rows are taken again for
            // the new list.
            m_ItemCache.ResetCache();
        }

        AnalysisJumpParam();
        if (m_jumpDataList == null)
        {
            return;
        }

        for (int i = 0; i < m_jumpDataList.Count; i++)
        {
            ItemTips_jumpItem jumpItem = m_ItemCache.OccupyItem();
            if (null == jumpItem)
            {
                // A null row from the cache is skipped, so that data entry gets no row.
                continue;
            }
            jumpItem.ItemInfo = ItemInfo;
            jumpItem.JumpData = m_jumpDataList[i];
            // Rows call back into OnJump when clicked; the row's RefreshUI builds its JumpCtrl
            // from JumpData.
            jumpItem.OnJump = OnJump;
            jumpItem.RefreshUI();
        }
    }

    /// <summary>
    /// 根据私有协议解析道具表的跳转参数
    /// </summary>
    private void AnalysisJumpParam()
    {
        if (ItemInfo == null)
        {
            return;
        }

        if (m_jumpDataList == null)
        {
            m_jumpDataList = new List<ItemTips_jumpData>();
        }
        else
        {
            // The list is cleared rather than replaced, so entries from the previous item never
            // carry over.
            m_jumpDataList.Clear();
        }

        string strAnimation = ItemInfo.m_strAnimation;
        if (string.IsNullOrEmpty(strAnimation))
        {
            return;
        }

        int jumpFuctionIndex = strAnimation.IndexOf(JUMP_FUCTION);
        if (jumpFuctionIndex < 0)
        {
            return;
        }

        jumpFuctionIndex += FUNCTION_LENGTH;
        int endJumpFuctionIndex = strAnimation.IndexOf(";", jumpFuctionIndex);
        if (endJumpFuctionIndex < 0)
        {
            endJumpFuctionIndex = strAnimation.Length;
        }

        // Example: "a;j:1|5,2|7|3;b" keeps "1|5,2|7|3", which splits into the entries "1|5" and
        // "2|7|3".
        strAnimation = strAnimation.Substring(jumpFuctionIndex, endJumpFuctionIndex - jumpFuctionIndex);
        if (string.IsNullOrEmpty(strAnimation))
        {
            return;
        }

        string[] jumpStrs = strAnimation.Split(',');
        ItemTips_jumpData itemJumParam = null;
        for (int i = 0; i < jumpStrs.Length; i++)
        {
            // Entries that can't be parsed or are out of range come back null and are dropped; the
            // rest keep their order from the string.
            itemJumParam = GetJumpDataFromStr(jumpStrs[i]);
            if (itemJumParam == null)
            {
                continue;
            }

            m_jumpDataList.Add(itemJumParam);
        }
    }

    /// <summary>
    /// 根据协议字符串解析跳转数据
    /// </summary>
    /// <param name="str">协议字符串</param>
    /// <returns>跳转数据</returns>
    private ItemTips_jumpData GetJumpDataFromStr(string str)
    {
        ItemTips_jumpData jumpDate = null;
        if (string.IsNullOrEmpty(str))
        {
            return jumpDate;
        }

        // Fields are separated by '|': the target type, then an optional sub parameter, then an
        // optional third parameter.
        string[] jumpArr = str.Split('|');
        if (jumpArr.Length <= 0)
        {
            return jumpDate;
        }

        int jumpTargetType = 0;
        if (!int.TryParse(jumpArr[0], out jumpTargetType))
        {
            return jumpDate;
        }

        // Only values strictly between None and Max are accepted; any other value is logged and
        // the entry is dropped.
        if (jumpTargetType <= (int)EItemTips_jump.None || jumpTargetType >= (int)EItemTips_jump.Max)
        {
            Debug.LogError("item tips jump error: EItemTips_jump=" + jumpTargetType);
            return jumpDate;
        }

        jumpDate = new ItemTips_jumpData();
        // Each entry holds the same window array reference and previous window that this component
        // had when the string was parsed.
        jumpDate.m_hideWnd = CloseUIArray;
        jumpDate.m_preWnd = PreWnd;
        jumpDate.m_target = (EItemTips_jump)jumpTargetType;
        if (jumpArr.Length < 2)
        {
            return jumpDate;
        }
        // On a failed parse TryParse leaves the field at 0 and parsing stops, but the entry is
        // still returned; for an accepted target, "2|x|3" gives sub 0 and third 0.
        if (!int.TryParse(jumpArr[1], out jumpDate.m_subParam))
        {
            return jumpDate;
        }

        if (jumpArr.Length < 3)
        {
            return jumpDate;
        }
        if (!int.TryParse(jumpArr[2], out jumpDate.m_thirdParam))
        {
            return jumpDate;
        }

        return jumpDate;
    }

    /// <summary>
    /// 跳转
    /// </summary>
    /// <param name="item">跳转item</param>
    private void OnJump(ItemTips_jumpItem item)
    {
        // Rows whose target type has no jump control class hold a null JumpCtrl and are ignored
        // here.
        if (null == item || item.JumpCtrl == null)
        {
            return;
        }

        if (JumpAction != null)
        {
            JumpAction(item.JumpCtrl);
        }
    }
}
