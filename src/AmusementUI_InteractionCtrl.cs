/*
 * Shows the interaction action picker for one target guest and sends the chosen action to the
 * server. InitUIView stores the target, checks the Recommend tab and fills the grid with the
 * recommended list; the tab handlers refill the grid from static data by type.
 * RequestChooseInteractAction records the action ID that the main controller later reads, checks
 * busy state and distance, then hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;

/// <summary>
/// 乐园互动界面UI类
/// </summary>
public class AmusementUI_InteractionCtrl : MonoBehaviour
{
    #region 序列化
    [SerializeField]
    OverlappedGrid m_OverlappedGrid;

    [SerializeField]
    UIOverlappedGrid m_UIOverlappedGrid;

    [SerializeField]
    UICheckboxExtern m_CheckBoxReCommond;
    #endregion

    /// <summary>
    /// Target guest and last picked action. The main controller reads both back when server replies
    /// arrive.
    /// </summary>
    AmusementPlayer m_AmusementPlayer;
    byte m_nActionID;
    public AmusementPlayer AmusementPlayerInstance
    {
        get
        {
            return m_AmusementPlayer;
        }
    }


    public byte ActionID
    {
        get
        {
            return m_nActionID;
        }
    }

    /// <summary>
    /// 初始化UI，显示
    /// </summary>
    /// <param name="amusementPlayer">乐园玩家</param>
    public void InitUIView(AmusementPlayer amusementPlayer)
    {
        gameObject.SetActive(true);
        this.m_AmusementPlayer = amusementPlayer;

        m_CheckBoxReCommond.CheckedInstantly = true;
        FillData(AmusementInteractActionType.Recommend);

        // Marks the picker as the active view; HideUIView resets this to None.
        AmusementData.UIViewType = EUIViewType.AmusementInteract;
    }

    /// <summary>
    /// 发送选择互动动画请求
    /// </summary>
    /// <param name="actionId">互动动画ID</param>
    public void RequestChooseInteractAction(byte actionId)
    {
        // Stored before any check, so ActionID holds the latest pick even when no request is sent.
        m_nActionID = actionId;
        if (null != m_AmusementPlayer)
        {
            if (m_AmusementPlayer.IsBusy() || AmusementData.m_IsPickUping)
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("Amusement_OtherBusyness"));
            }
            else
            {
                PlayerBase self = CommonLogicData.MainPlayer;
                Vector3 targetPosition = new Vector3(m_AmusementPlayer.m_fPosX, m_AmusementPlayer.m_fPosY, m_AmusementPlayer.m_fPosZ);
                // The request is sent only within 4 world units; a guest 5 units away gets the
                // out-of-distance toast instead.
                if(Vector3.Distance(self.cachedTransform.position, targetPosition) > 4.0f)
                {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("Amusement_OutDistance"));
                }
                else
                {
                    AmusementMsgSender.SendChooseInteractActionReq(m_AmusementPlayer.m_RoleId, actionId);
                }
            }
        }
        // Runs on every path, including when no target is set, so a pick always closes the picker.
        HideUIView();
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    void HideUIView()
    {
        AmusementData.UIViewType = EUIViewType.None;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 填充数据
    /// </summary>
    /// <param name="type">按钮类型</param>
    void FillData(AmusementInteractActionType type)
    {
        List<CAmusementInteractionInfo> amusementInteractioInfoList = null;
        // Recommend uses the player's runtime list, and the other tabs query static data by type.
        // A null list leaves the grid as it was.
        if (type == AmusementInteractActionType.Recommend)
        {
            amusementInteractioInfoList = AmusementData.InteractActionList;
        }
        else
        {
            amusementInteractioInfoList = StaticData.AmusementMgr.GetAmusementInteractInfoListByType(type);
        }

        if (amusementInteractioInfoList != null)
        {
            // Passes this panel as the control object for the grid items.
            m_OverlappedGrid.RefreshGrid<CAmusementInteractionInfo>(amusementInteractioInfoList, this, null);
        }
    }

    #region UI触发事件
    /// <summary>
    /// 点击关闭窗口事件
    /// </summary>
    void OnClickBlocking()
    {
        HideUIView();
    }

    /// <summary>
    /// 点击建议互动按钮
    /// </summary>
    void OnClickSuggestBtn()
    {
        FillData(AmusementInteractActionType.Recommend);
    }

    /// <summary>
    /// 点击亲密按钮
    /// </summary>
    void OnClickGoodBtn()
    {
        FillData(AmusementInteractActionType.Intimate);
    }

    /// <summary>
    /// 点击友好按钮
    /// </summary>
    void OnClickFriendBtn()
    {
        FillData(AmusementInteractActionType.Friend);
    }

    /// <summary>
    /// 点击搞笑按钮
    /// </summary>
    void OnClickFunnyBtn()
    {
        FillData(AmusementInteractActionType.Funny);
    }
    #endregion
}
