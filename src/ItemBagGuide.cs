/*
 * Runs the bag and storage tutorial as a step machine over ItemBagGuideStep, shown through the
 * shared function-guide panel from DynamicPrefabMgr. StartGuide sets BagBegin, each
 * OnGuideContinue advances mCurStep by one, and NoticeShowGuide shows that step's tip, arrow or
 * finger highlight. For the long-press and drag steps it broadcasts ItemBagShowGuide for other
 * views to handle instead. Reaching Max or calling OnGuideStop ends the guide. NeedGuideItemBag
 * lets callers start it only for players who have not finished it and own a movable item;
 * ItemBagGrid reads mCurStep and writes GuideItem.
 */
using UnityEngine;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using System.Collections.Generic;

public class ItemBagGuide : MonoBehaviour, IFunctionHandler
{
    /// <summary>
    /// Steps run in declaration order because OnGuideContinue adds one to the value. Reordering
    /// would change both the sequence and the tip keys, which use the numeric value.
    /// </summary>
    public enum ItemBagGuideStep : byte
    {
        None,

        BagBegin, // 引导背包开始
        Search, // 检索背包
        BagStartLongPress, // 开启长按
        MoveItemToStorage, // 拖拽物品到服装库
        CancelMove, // 取消拖拽
        BagArrangeFinish, // 完成按钮

        SwitchToStorage, // 进服装库
        StorageBegin, // 服装库提示
        ShowStorageCapacity, // 展示服装库容量
        StorageStartLongPress, // 服装库的长按
        MoveItemToBag, // 拖拽物品到背包
        StorageArrangeFinish, // 完成按钮

        SwitchToBag, // 提示切回背包

        ShowHelp, // 帮助

        Max,
    }

    [SerializeField]
    private Transform m_GuideNodeBtnSearch;

    [SerializeField]
    private Transform m_GuideNodeStorageCapactiy;

    [SerializeField]
    private Transform m_GuideNodeBtnHelp;

    [SerializeField]
    private Transform m_GuideNodeBtnArrangeFinish;

    [SerializeField]
    private Transform m_GuideNodeBtnArrangeFinishTL;

    [SerializeField]
    private Transform m_GuideNodeBtnArrangeFinishBR;

    [SerializeField]
    private Transform m_GuideNodeSwitch;

    [SerializeField]
    private Transform m_GuideNodeSwitchTL;

    [SerializeField]
    private Transform m_GuideNodeSwitchBR;

    [SerializeField]
    private UnityEngine.Camera m_MainCamera;

    [SerializeField]
    private UnityEngine.Camera m_SecondCamera;

    [HideInInspector]
    public ItemBagGuideStep mCurStep = ItemBagGuideStep.None;

    /// <summary>
    /// Passed on to the guide panel with every display.
    /// </summary>
    private bool m_CanStop;

    /// <summary>
    /// Type of the item the long-press step points at; StartGuide resets it to 0 and ItemBagGrid
    /// sets it when it finds a movable item.
    /// </summary>
    public uint GuideItem { get; set; }

    public void OnGuideContinue()
    {
        // Relies on the enum order; after ShowHelp this reaches Max, and NoticeShowGuide then ends
        // the guide.
        mCurStep += 1;
        NoticeShowGuide();
    }

    public void OnGuideStop()
    {
        EndGuide();
    }

    public void StartGuide(bool canStop)
    {
        m_CanStop = canStop;
        mCurStep = ItemBagGuideStep.BagBegin;
        GuideItem = 0;
        NoticeShowGuide();
    }

    public void EndGuide()
    {
        mCurStep = ItemBagGuideStep.None;
        // Detach removes the shared guide panel; with mCurStep at None, ItemBagGrid stops its
        // guide paging.
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    public bool NeedGuideItemBag() // 其他地方调用判断是否需要显示引导
    {
        bool needGuide = false;

        // Without a main player or its attributes, the guide is not needed.
        if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
        {
            needGuide = !CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide(GuideType.ItemBagGuide);
        }

        if (needGuide) // 如果未引导过，需再判断背包内是否有可以拖动的物品，无则不需引导
        {
            needGuide = false;
            List<CItemBase> list = GetFilterItems();
            for (int i = 0; i < list.Count; ++i)
            {
                if (CanMoveItem(list[i]))
                {
                    needGuide = true;
                    break;
                }
            }
        }

        return needGuide;
    }

    private void NoticeShowGuide() // 显示引导
    {
        if (mCurStep == ItemBagGuideStep.BagBegin ||
            mCurStep == ItemBagGuideStep.StorageBegin)
        {
            ShowGuide();
        }
        else if (mCurStep == ItemBagGuideStep.Search)
        {
            bool hasFinished = false;

            if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
            {
                hasFinished = CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide(GuideType.ItemBagGuide);
            }

            // The finish request is sent at the Search step, so the guide is reported finished
            // from this point on, before the remaining steps are shown.
            if (!hasFinished)
            {
                GameMsg_C2S_RequestGuideFinish msg = new GameMsg_C2S_RequestGuideFinish();
                msg.mGuideType = (uint)GuideType.ItemBagGuide;
                PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
            }

            ShowGuideWithArrow(m_GuideNodeBtnSearch, GuideArrowDir.R2L, GameLayer.UI);
        }
        else if (mCurStep == ItemBagGuideStep.SwitchToStorage ||
            mCurStep == ItemBagGuideStep.SwitchToBag)
        {
            // The highlight rectangle is given in screen space from two corner nodes. The switch
            // button is projected with the main camera and the finish button below with the second
            // camera.
            Vector3 tl = m_MainCamera.WorldToScreenPoint(m_GuideNodeSwitchTL.position);
            Vector3 br = m_MainCamera.WorldToScreenPoint(m_GuideNodeSwitchBR.position);

            ShowGuideWithFinger(m_GuideNodeSwitch, tl, br, GuideArrowDir.R2L, GameLayer.UI);
        }
        else if (mCurStep == ItemBagGuideStep.BagArrangeFinish ||
            mCurStep == ItemBagGuideStep.StorageArrangeFinish)
        {
            Vector3 tl = m_SecondCamera.WorldToScreenPoint(m_GuideNodeBtnArrangeFinishTL.position);
            Vector3 br = m_SecondCamera.WorldToScreenPoint(m_GuideNodeBtnArrangeFinishBR.position);

            ShowGuideWithFinger(m_GuideNodeBtnArrangeFinish, tl, br, GuideArrowDir.T2B, GameLayer.UI);
        }
        else if (mCurStep == ItemBagGuideStep.ShowStorageCapacity)
        {
            ShowGuideWithArrow(m_GuideNodeStorageCapactiy, GuideArrowDir.T2B, GameLayer.UI);
        }
        else if (mCurStep == ItemBagGuideStep.ShowHelp)
        {
            ShowGuideWithArrow(m_GuideNodeBtnHelp, GuideArrowDir.L2R, GameLayer.UI);
        }
        else if (mCurStep == ItemBagGuideStep.Max)
        {
            EndGuide();
        }
        else
        {
            // The remaining steps (long press, drag, cancel) are shown by listeners of this
            // message; DONT_REQUIRE_LISTENER keeps the broadcast from requiring one.
            PrideLor.Client.Common.Messengers.Messenger<ItemBagGuideStep>.Broadcast(
               "ItemBagShowGuide", mCurStep,
               PrideLor.Client.Common.Messengers.MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    public void ShowGuide()
    {
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuide(GetGuideTips(), m_CanStop, this, GetAddTxt());
    }

    public void ShowGuideWithArrow(Transform arrowNode, GuideArrowDir dir, GameLayer arrowLayer)
    {
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(GetGuideTips(), m_CanStop, this, arrowNode, dir, arrowLayer, GetAddTxt());
    }

    public void ShowGuideWithFinger(Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer arrowLayer)
    {
        // The finger and long-press displays pass no continue or end text.
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithFinger(GetGuideTips(), m_CanStop, this, arrowNode, screenTL, screenBR, dir, arrowLayer);
    }

    public void ShowGuideWithLongPrees(Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer arrowLayer)
    {
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithLongPress(GetGuideTips(), m_CanStop, this, arrowNode, screenTL, screenBR, dir, arrowLayer);
    }
    
    private bool CanMoveItem(CItemBase itemBase)
    {
        bool isDefaultCloth = PrideLor.Client.Logic.Itembag.ItemBagData.IsDefaultCloth(itemBase);
        bool isEquipped = PrideLor.Client.Logic.Itembag.ItemBagData.HasEquip(itemBase);
        bool inCollocation = PrideLor.Client.Logic.Itembag.ItemBagData.HasCollocation(itemBase);
        bool canMove = false;
        // An item is movable only when it is not a default cloth, not equipped and not in a
        // collocation.
        if (!isDefaultCloth && !isEquipped && !inCollocation)
        {
            canMove = true;
        }

        return canMove;
    }

    private List<CItemBase> GetFilterItems()
    {
        List<CItemBase> listItems = new List<CItemBase>();

        List<Item_Column> listFilterColumn = new List<Item_Column>();
        // Only the capsule, expandable and badge columns are checked for movable items; without a
        // main player the list stays empty.
        listFilterColumn.Add(Item_Column.ItemBagColumn_ClothCapsule);
        listFilterColumn.Add(Item_Column.ItemBagColumn_Expandable);
        listFilterColumn.Add(Item_Column.ItemBagColumn_Badge);
        int count = listFilterColumn.Count;

        PrideLor.Client.Logic.Role.PlayerItem item = null;
        if (CommonLogicData.MainPlayer != null)
        {
            item = CommonLogicData.MainPlayer.RoleItem;
        }

        for (int i = 0; i < count; ++i)
        {
            if (item != null)
            {
                List<CItemBase> list = item.GetItemList(listFilterColumn[i]);
                for (int j = 0, count0 = list.Count; j < count0; ++j)
                {
                    CItemBase itemBase = list[j];
                    if (itemBase != null && itemBase.IsValid())
                    {
                        listItems.Add(itemBase);
                    }
                }
            }
        }

        return listItems;
    }

    private string GetGuideTips()
    {
        int index = (int)mCurStep;
        // The tip key is the step's numeric value; e.g. BagBegin gives Itembag_GuideStep_1.
        return SystemTips.GetTipsContent("Itembag_GuideStep_" + index);
    }

    private string GetAddTxt()
    {
        // ShowHelp is the last step shown, so its button text ends the guide instead of continuing
        // it.
        if (mCurStep == ItemBagGuideStep.ShowHelp)
        {
            return SystemTips.GetTipsContent("FunctionGuide_End");
        }
        else
        {
            return SystemTips.GetTipsContent("FunctionGuide_Continue");
        }
    }
}
