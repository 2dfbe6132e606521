using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

/// <summary>
/// 获取 途径 item
/// </summary>
public class ItemTips_jumpItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_title;

    /// <summary>
    /// 物品信息数据
    /// </summary>
    public CItemInfo ItemInfo { get; set; }

    /// <summary>
    /// 跳转数据
    /// </summary>
    public ItemTips_jumpData JumpData { get; set; }

    /// <summary>
    /// 跳转请求
    /// </summary>
    public Callback<ItemTips_jumpItem> OnJump { get; set; }

    /// <summary>
    /// 编辑跳转控制
    /// </summary>
    public ItemTips_jump JumpCtrl { get; private set; }
     
    /// <summary>
    /// 刷新item UI
    /// </summary>
    public void RefreshUI()
    {
        if (ItemInfo == null || JumpData == null)
        {
            return;
        }

        UIUtils.LabelShow(m_title, JumpData.GetTitleKey());
        // A new jump control is made on every refresh, so it always matches the current JumpData.
        JumpCtrl = ItemTips_jump.CreateJumpControl(JumpData);
    }

    /// <summary>
    /// item的回调
    /// </summary>
    private void OnClickBtn()
    {
        if (OnJump != null)
        {
            OnJump(this);
        } 
    }
}
