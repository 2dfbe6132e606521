/*
 * Fills one reward cell from whichever of four quest reward kinds it is handed: a numerical
 * reward, an item, a card frame or a medal. InitItem stores the data and RefreshItem picks the
 * first kind present, handing it to the goods widget or, for medals, to the medal widget. When a
 * medal is not yet known locally, the row registers InitMedalItem on the owning controller's
 * per-medal callback table, sends a medal info request and starts waiting for the sync reply.
 * SetOverlappedItemCtrl has to run before RefreshItem, or callback registration and drag panel
 * docking are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.Guide;

using PrideLor.Client.Network.Medal;

public class DailyRewardItem : OverlappedItemBase
{
    [SerializeField]
    private GlobUI_GoodsItem m_GlobItem;
    [SerializeField]
    private MedalUI_MedalEquipItem m_MedalItem;
    [SerializeField]
    private GameObject m_IsVip;
    [SerializeField]
    private UITexture m_Icon;
    [SerializeField]
    private DragablePanelItemShow m_DragPanelItemShow;
    [SerializeField]
    private GameObject m_Loadinging;
    [SerializeField]
    private UIButtonMessage m_ButtonMessage;
    [SerializeField]
    private MedalGlodIcon m_MedalIcon;

    private DailyQuestItem m_DailyItem;
    private CQuestNumerical m_NumericalInfo;
    /// <summary>
    /// 道具每日任务
    /// </summary>
    private CQuestItem m_ItemInfo;
    /// <summary>
    /// 勋章
    /// </summary>
    private QuestMedalItem m_MedalItemInfo;
    /// <summary>
    /// 创意名片
    /// </summary>
    private QuestCardFrameItem m_CardFrameItemInfo;

    private List<int> m_listIDs;

    public override void InitItem(object data)
    {
        // Each `as` cast yields null when data is not of that type, so each call overwrites all
        // four fields and leaves set only those matching the runtime type of data.
        m_NumericalInfo = data as CQuestNumerical;
        m_ItemInfo = data as CQuestItem;
        m_MedalItemInfo = data as QuestMedalItem;
        m_CardFrameItemInfo = data as QuestCardFrameItem;

        RefreshItem();
    }

    public override void RefreshItem()
    {
        // Visibility and the button target are reset on every refresh because the medal branch
        // below hides the icon and retargets the button; a later refresh with a different reward
        // kind must undo that.
        UIUtils.SetActive(m_Icon, true);
        UIUtils.SetActive(m_Loadinging, false);

        UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_GlobItem);

        if (m_GlobItem != null)
        {
            m_GlobItem.ResetState();
            // The order of these checks decides which reward is shown if more than one field is
            // set: numerical first, then item, card frame and medal last.
            if (m_NumericalInfo != null)
            {
                m_GlobItem.InitGlobItem(m_NumericalInfo);
                m_GlobItem.IsVipReward = m_NumericalInfo.m_IsVIP;
            }
            else if (m_ItemInfo != null)
            {
                m_GlobItem.InitGlobItem(m_ItemInfo.ItemID, m_ItemInfo.QuantityRequired, m_ItemInfo.ValidTime);
                m_GlobItem.IsVipReward = m_ItemInfo.m_IsVIP;
            }
            else if (m_CardFrameItemInfo != null)
            {
                m_GlobItem.InitGlobItem(m_CardFrameItemInfo);
                m_GlobItem.IsVipReward = m_CardFrameItemInfo.m_IsVIP;
            }
            else if (m_MedalItemInfo != null)
            {
                UIUtils.SetActive(m_Icon, false);

                // A null result means the client has no info for this medal id yet, so it must be
                // requested from the server.
                MedalInfo mInfo = MedalData.GetMedalInfo(m_MedalItemInfo.m_MedalId);
                if (mInfo == null)
                {
                    if (m_DailyItem != null && m_DailyItem.MiShuCtrl != null)
                    {
                        // Rows waiting on the same medal id share one entry, and each row's
                        // callback is added to it only once.
                        if (m_DailyItem.MiShuCtrl.MedalCallBackDic.ContainsKey(m_MedalItemInfo.m_MedalId))
                        {
                            m_DailyItem.MiShuCtrl.MedalCallBackDic[m_MedalItemInfo.m_MedalId] -= InitMedalItem;
                            m_DailyItem.MiShuCtrl.MedalCallBackDic[m_MedalItemInfo.m_MedalId] += InitMedalItem;
                        }
                        else
                        {
                            m_DailyItem.MiShuCtrl.MedalCallBackDic.Add(m_MedalItemInfo.m_MedalId, InitMedalItem);
                        }
                    }

                    // The list is created once and reused; clearing it keeps the request to
                    // exactly this one medal id, e.g. id 1203 gives a single-element list.
                    if (m_listIDs == null)
                    {
                        m_listIDs = new List<int>();
                    }

                    m_listIDs.Clear();
                    m_listIDs.Add(m_MedalItemInfo.m_MedalId);

                    GameMsg_C2S_GetMedalInfo msg = new GameMsg_C2S_GetMedalInfo();
                    msg.m_ListIDs = m_listIDs;
                    NetworkMgr.SendMsg(msg);

                    // InitMedalItem is not called on this path; the medal widget is filled only
                    // through the callback stored in the controller's table above.
                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SyncMedalInfo);
                }
                else
                {
                    InitMedalItem(mInfo);
                }

                // Set on both paths, whether the medal info was already known or is still pending.
                m_MedalItem.IsVipReward = m_MedalItemInfo.m_IsVIP;
                UIUtils.SetButtonMessageTarget(m_ButtonMessage, m_MedalIcon);
            }
        }

        // The drag panel is docked between the controller's TL and BR transforms; without an owner
        // this step is skipped.
        if (m_DailyItem != null)
        {
            InitDragPanelShow(m_DailyItem.MiShuCtrl.TL, m_DailyItem.MiShuCtrl.BR);
        }
    }

    /// <summary>
    /// Used both directly and as the stored callback; a missing medal widget makes it do nothing.
    /// </summary>
    private void InitMedalItem(MedalInfo gtInfo) 
    {
        if (m_MedalItem != null)
        {
            m_MedalItem.InitEquipItem(gtInfo);
        }
    }

    public void InitDragPanelShow(Transform dockTL, Transform dockBR)
    {
        // Unity's bool conversion is false both when unassigned and when the component has been
        // destroyed.
        if (m_DragPanelItemShow)
        {
            m_DragPanelItemShow.InitItem(dockTL, dockBR);
        }
    }

    public override void OnHideItem()
    {
        
    }

    public override void DestroyItem()
    {
        
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // Any controller that is not a DailyQuestItem leaves this null, which turns off medal
        // callback registration and drag docking in RefreshItem.
        m_DailyItem = ctrl as DailyQuestItem;
    }

    /// <summary>
    /// Drops the references to the reward data and the owning controller.
    /// </summary>
    public void ClearData()
    {
        m_NumericalInfo = null;
        m_ItemInfo = null;
        m_MedalItemInfo = null;
        m_DailyItem = null;
    }
}
