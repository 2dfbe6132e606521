/*
 * Shows one interaction action as an entry in an overlapped list, with an icon loaded
 * asynchronously by name, the required item count and a "new" marker. On click, it asks the player
 * to confirm the item cost and checks the inventory. If the player has enough, it asks the
 * controller to request the action; if not, it offers to open the mall cart for that item.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network;
using System.Collections.Generic;
using PrideLor.Client.Loader;
/// <summary>
/// 公用交互动作中的交互动作对象
/// </summary>
public class RoomInteraction_Item : OverlappedItemBase
{ 
    /// <summary>
    /// 数量
    /// </summary>
    [SerializeField]
    private UILabel m_LabelNum;

    /// <summary>
    /// 组件控制
    /// </summary>
    [SerializeField]
    private UIOverlappedContents m_OverlappedContent;

    /// <summary>
    /// 图标加载
    /// </summary>
    [SerializeField]
    private UITexture m_TextureIcon;

    /// <summary>
    /// 默认图标
    /// </summary>
    [SerializeField]
    private Texture2D m_TextureDefault;

    /// <summary>
    /// 图标加载中
    /// </summary>
    [SerializeField]
    private GameObject m_ObjLoading;

    /// <summary>
    /// 新图片Obj
    /// </summary>
    [SerializeField]
    private GameObject m_ObjNew;

    /// <summary>
    /// 交互动作信息
    /// </summary>
    private CAmusementInteractionInfo m_AmusementInteractionInfo;

    /// <summary>
    /// 交互动作控制
    /// </summary>
    private RoomUI_InteractionCtrl m_InteractionCtrl;

    /// <summary>
    /// 加载的图标名字
    /// </summary>
    private string m_LoadedName;

    public override void InitItem(object data)
    {
        // Data of any other type sets the stored info to null, so nothing is filled now and later
        // RefreshItem calls do nothing.
        m_AmusementInteractionInfo = data as CAmusementInteractionInfo;
        if (m_AmusementInteractionInfo != null)
        {
            FillData();
        }
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        FreeResources();
    }

    /// <summary>
    /// 设置交互动作管理脚本
    /// </summary>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_InteractionCtrl = ctrl as RoomUI_InteractionCtrl;
    }

    /// <summary>
    /// 填充数据
    /// </summary>
    private void FillData()
    {
        if (m_AmusementInteractionInfo != null)
        {
            SetObjEnable(m_ObjNew, m_AmusementInteractionInfo.m_IsNew);
            if (m_LabelNum != null)
            {
                // The label shows the required item count from m_ItemReward, not how many the
                // player owns.
                m_LabelNum.text = m_AmusementInteractionInfo.m_ItemReward.Count.ToString();
            }
            // The previously requested icon is released with the same callback before the new one
            // is requested, so a refresh does not leave the old request registered.
            if (!string.IsNullOrEmpty(m_LoadedName))
            {
                IconLoader.ReleaseTexture(m_LoadedName, LoadIconFinish);
            }
            m_LoadedName = m_AmusementInteractionInfo.m_strActionIcon;
            IconLoader.LoadTextureAsync(m_LoadedName, LoadIconFinish);
        }
    }

    /// <summary>
    /// 图标加载完成
    /// </summary>
    /// <param name="name"></param>
    private void LoadIconFinish(string name)
    {
        // Falls back to the default texture when the loader has none for the name, and hides the
        // loading marker in either case.
        Texture texture = IconLoader.GetTexture(name);
        if (texture != null)
        {
            SetIcon(texture);
        }
        else
        {
            SetIcon(m_TextureDefault);
        }
        SetObjEnable(m_ObjLoading, false);
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="textureName">图标名</param>
    private void SetIcon(Texture textureName)
    {
        if (m_TextureIcon != null)
        {
            m_TextureIcon.mainTexture = textureName;
        }
    }

    /// <summary>
    /// 设置是否隐藏
    /// </summary>
    /// <param name="go">游戏对象</param>
    /// <param name="isEnable">是否隐藏</param>
    private void SetObjEnable(GameObject go, bool isEnable)
    {
        if (go != null)
        {
            go.SetActive(isEnable);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    private void FreeResources()
    {
        // Resets to the default icon, releases the loaded icon and clears the name, so a later
        // FillData or DestroyItem does not release it again.
        SetIcon(m_TextureDefault);
        if (!string.IsNullOrEmpty(m_LoadedName))
        {
            IconLoader.ReleaseTexture(m_LoadedName,LoadIconFinish);
            m_LoadedName = null;
        }
        SetObjEnable(m_ObjLoading, false);
    }

    /// <summary>
    /// 被选中  点击交互动作
    /// </summary>
    private void OnClickItemSelf()
    {
        // The first format argument is null. The rest are the action name, the required count and
        // the name of the required item.
        string strTips = SystemTips.GetTipsContent("Amusement_NeedItemCount", new string[] { null, m_AmusementInteractionInfo.m_strName, m_AmusementInteractionInfo.m_ItemReward.Count.ToString(), ItemDataMgr.GetItemName(m_AmusementInteractionInfo.m_ItemReward.ItemId) });
        TipsBoxMgr.ShowYesNoTipsBox(strTips, IsEnough);
    }

    /// <summary>
    /// 是否足够
    /// </summary>
    private void IsEnough()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            // Counts all of the player's copies of the required item. If there are fewer than
            // required, a second prompt offers to buy; otherwise the action is requested through
            // the controller.
            uint count = mainPlayer.RoleItem.GetAllItemTotalCount(m_AmusementInteractionInfo.m_ItemReward.ItemId);
            if (m_AmusementInteractionInfo.m_ItemReward.Count > count)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Amusement_ItemNotEnough"), DoBuy);
            }
            else
            {
                // The action ID is cast to a byte for the request.
                m_InteractionCtrl.RequestChooseInteractAction((byte)(m_AmusementInteractionInfo.ID));
            }
        }
    }

    /// <summary>
    /// 前往商城
    /// </summary>
    private void DoBuy()
    {
        // Opens the mall cart for parlor actions, with the required item as its only entry.
        CartControl.CallMallCart(CartControl.CartType.ParlorAction, new List<uint>() { m_AmusementInteractionInfo.m_ItemReward.ItemId });
    }
}
