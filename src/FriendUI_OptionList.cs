/*
 * Drives a pop-up menu of actions for one entry in the friend list. A caller sets m_CurSelFriend
 * and m_CurSelFriendType, then calls SetOptions, which picks the options for that friend type and
 * passes them to Show. Show turns those buttons on through GetObject, sizes the background and
 * moves the panel up or down beside the clicked row, keeping it between two marker transforms.
 * ShowStar runs a second grid of star-friend options in the same way. Each click handler reads
 * m_CurSelFriend, then hides the panel and either sends a request or opens another UI.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;

/// <summary>
/// 好友列表-选项列表
/// </summary>
public class FriendUI_OptionList : MonoBehaviour
{
    #region 属性

    /// <summary>
    /// 选项分布的grid
    /// </summary>
    [SerializeField]
    private UIGrid grid;

    /// <summary>
    /// Second grid that holds only the set star, cancel star and fit value options, laid out by
    /// ShowStar apart from the main grid.
    /// </summary>
    [SerializeField]
    private UIGrid m_StarGrid;

    /// <summary>
    /// 查看玩家资料按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionScan;

    /// <summary>
    /// 添加好友按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionAdd;

    /// <summary>
    /// 屏蔽按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionForbid;

    /// <summary>
    /// 私聊按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionPrivate;

    /// <summary>
    /// 删除好友按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionDelete;

    /// <summary>
    /// 补加备注按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionReworkNotes;

    /// <summary>
    /// 切换组按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionChangeOne;

    /// <summary>
    /// 批量切换组按钮
    /// </summary>
    [SerializeField]
    public GameObject OptionChangeBatch;

    /// <summary>
    /// 跟随按钮
    /// </summary>
    [SerializeField]
    private UIImageButton OptionFollow;

    /// <summary>
    /// Star option that ShowStar shows when isStar is false.
    /// </summary>
    [SerializeField]
    private GameObject m_OptionSetStar;

    /// <summary>
    /// Shown together with the fit value option when isStar is true.
    /// </summary>
    [SerializeField]
    private GameObject m_OptionCancelStar;

    [SerializeField]
    private GameObject m_OptionFitValue;

    /// <summary>
    /// 打开没我的Ui的地方
    /// </summary>
    [SerializeField]
    private UIFlag whereComeFrom;


    /// <summary>
    /// 好友Item列表(脚本为FriendUI_ItemList.cs)
    /// </summary>
    [SerializeField]
    private GameObject friendItemListObj;

    /// <summary>
    /// 所处的游戏root物体，用以发消息给他告诉他显示该界面了(暂时用于聊天界面)
    /// </summary>
    [SerializeField]
    private GameObject rootGameObject;

    /// <summary>
    /// Marker whose screen position is the upper limit for the panel in Show.
    /// </summary>
    [SerializeField]
    private Transform m_TopLeftTran;

    /// <summary>
    /// Marker whose screen position is the lower limit for the panel in Show.
    /// </summary>
    [SerializeField]
    private Transform m_BottonRightTran;

    /// <summary>
    /// Show sets this object's local y scale to the panel height.
    /// </summary>
    [SerializeField]
    private Transform m_BackgroundTran;

    /// <summary>
    /// Background of the star grid; ShowStar scales it to fit the star options.
    /// </summary>
    [SerializeField]
    private Transform m_StarBgTran;

    /// <summary>
    /// Show moves only this transform, and only along y.
    /// </summary>
    [SerializeField]
    private Transform m_OptionParentTran;

    /// <summary>
    /// 三维摄像机
    /// </summary>
    [SerializeField]
    private Camera m_FriendListCamera;

    /// <summary>
    /// Base height of the star background before any options are added.
    /// </summary>
    [SerializeField]
    private float m_Orign = 32.0f;

    /// <summary>
    /// Height that each star option adds to the star background.
    /// </summary>
    [SerializeField]
    private float m_Width = 52.0f;

    /// <summary>
    /// 补加备注UI
    /// </summary>
    [SerializeField]
    private FriendUI_Notes friendUI_reworkNotes;

    /// <summary>
    /// 好友UI的控制
    /// </summary>
    [SerializeField]
    private FriendUI_Ctrl m_FriendCtrl;

    [SerializeField]
    private FriendUI_FitValue m_FitValue;

    /// <summary>
    /// 当前选中的选项
    /// </summary>
    [HideInInspector]
    public FriendInfo m_CurSelFriend;

    /// <summary>
    /// 好友的类型
    /// </summary>
    [HideInInspector]
    public FriendType m_CurSelFriendType = FriendType.BlackList;

    #endregion

    #region Methods


    /// <summary>
    /// Works in the screen space of m_FriendListCamera. It measures the panel height by projecting
    /// a point scale.y above the target row, then puts the panel's top at the row and clamps it
    /// between the two markers.
    /// </summary>
    public void Show(OptionType[] optionTypes, Transform targetTran)
    {
        Show(optionTypes);
        Vector3 scale = m_BackgroundTran.localScale;
        // The height is 32 plus 52 for each option, so the eight options a friend gets give 32 + 8
        // * 52 = 448 local units.
        scale.y = 32 + optionTypes.Length * 52;
        m_BackgroundTran.localScale = scale;
        Vector3 topLeftPos = m_FriendListCamera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottomRightPos = m_FriendListCamera.WorldToScreenPoint(m_BottonRightTran.position);
        Vector3 tempPos = targetTran.localPosition;
        tempPos.y += scale.y;
        // The height offset is added in the parent's local space and then turned into world space,
        // so it follows the scaling of the list's own hierarchy.
        Vector3 tempTrargePos = targetTran.parent.TransformPoint(tempPos);
        tempTrargePos.z = 0;
        Vector3 targetPos = targetTran.position;
        // Both points get z 0 so they are projected from the same depth.
        targetPos.z = 0;
        Vector3 tempTargetTranPos = m_FriendListCamera.WorldToScreenPoint(targetPos);
        // optionPos.y is the panel height in screen pixels.
        Vector3 optionPos = m_FriendListCamera.WorldToScreenPoint(tempTrargePos) - tempTargetTranPos;

        // A panel taller than the space between the markers is centred on that space. With top
        // 600, bottom 100 and height 700, its top goes to (600 + 100 + 700) / 2 = 700, so it
        // overhangs each marker by 100.
        if ((topLeftPos.y - bottomRightPos.y) < optionPos.y)
        {
            tempTargetTranPos.y = (topLeftPos.y + bottomRightPos.y + optionPos.y) / 2;
        }
        else
        {
            // A row above the upper marker pins the panel's top to that marker.
            if (tempTargetTranPos.y > topLeftPos.y)
            {
                tempTargetTranPos.y = topLeftPos.y;
            }
            else
            {
                // A panel that would hang below the lower marker is raised until its bottom sits
                // on it. With top 600, bottom 100, height 300 and the row at 250, the bottom would
                // be at 250 - 300 = -50, so the top moves to 400.
                if ((tempTargetTranPos.y - optionPos.y) < bottomRightPos.y)
                {
                    tempTargetTranPos.y = bottomRightPos.y + optionPos.y;
                }
            }
        }
        // The screen point keeps the z that WorldToScreenPoint returned, so the conversion gives a
        // world y at the row's depth.
        Vector3 tempScaleTargetPos = m_FriendListCamera.ScreenToWorldPoint(tempTargetTranPos);
        Vector3 tempOptionTranPos = m_OptionParentTran.position;
        tempOptionTranPos.y = tempScaleTargetPos.y;
        m_OptionParentTran.position = tempOptionTranPos;
    }

    /// <summary>
    /// 显示选项
    /// </summary>
    public void Show(OptionType[] optionTypes)
    {
        // All main options are hidden first, so buttons from an earlier friend type do not linger.
        // The star options are not touched here.
        HideAll();
        int optionHasCount = optionTypes.Length;
        for (int i = 0; i < optionHasCount; i++)
        {
            GameObject obj = GetObject(optionTypes[i]);
            // Types that GetObject does not map, and fields left unassigned, are skipped.
            if (obj != null)
                obj.SetActive(true);
        }
        // Asks the grid to lay out its children again on its next update.
        grid.repositionNow = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示收藏功能选项
    /// </summary>
    /// <param name="isStar">是不是自己收藏的好友</param>
    /// <param name="isOnLine">是不是别人收藏的自己</param>
    public void ShowStar(bool isStar, bool isOnLine)
    {
        // With both flags false, the star grid and its background are hidden and nothing else
        // changes.
        bool isShow = isStar || isOnLine;
        UIUtils.SetActive(m_StarGrid, isShow);
        UIUtils.SetActive(m_StarBgTran, isShow);
        if (!isShow)
        {
            return;
        }
        // All three star options and the background are cleared before the set for this friend is
        // chosen.
        UIUtils.SetActive(m_OptionSetStar, false);
        UIUtils.SetActive(m_OptionCancelStar, false);
        UIUtils.SetActive(m_OptionFitValue, false);
        UIUtils.SetActive(m_StarBgTran, false);
        // Only friends from the friend list get star options. For any other type the star grid
        // stays active with every star option hidden.
        if (m_CurSelFriendType != FriendType.FriendList)
        {
            return;
        }
        OptionType[] optionType;
        if (isStar)
        {
            optionType = new OptionType[] { OptionType.CancelStar, OptionType.FitValue };
        }
        else
        {
            optionType = new OptionType[] { OptionType.SetStar };
        }
        if (null != m_StarBgTran)
        {
            var tempScale = m_StarBgTran.localScale;
            // With two options and the default field values this gives 32 + 2 * 52 = 136.
            tempScale.y = m_Orign + optionType.Length * m_Width;
            m_StarBgTran.localScale = tempScale;
            m_StarBgTran.gameObject.SetActive(true);
        }
        int count = optionType.Length;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = GetObject(optionType[i]);
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }
        m_StarGrid.repositionNow = true;
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据类型，获取操作选项物体
    /// </summary>
    GameObject GetObject(OptionType optionType)
    {
        // Types without a case return null, which Show and ShowStar skip.
        GameObject obj = null;
        switch (optionType)
        {
            case OptionType.Add:
                obj = OptionAdd;
                break;
            case OptionType.Scan:
                obj = OptionScan;
                break;
            case OptionType.Forbid:
                obj = OptionForbid;
                break;
            case OptionType.Private:
                obj = OptionPrivate;
                break;
            case OptionType.Delete:
                obj = OptionDelete;
                break;
            case OptionType.ReworkNotes:
                obj = OptionReworkNotes;
                break;
            case OptionType.Follow:
                if (OptionFollow != null)
                {
                    obj = OptionFollow.gameObject;
                }
                // Besides returning the button, this case works out whether it can be pressed, so
                // that state is recomputed each time a menu lists Follow.
                RefreshFollowBtn();
                break;
            case OptionType.ChangeGroup:
                obj = OptionChangeOne;
                break;
            case OptionType.ChangeBatchGroup:
                obj = OptionChangeBatch;
                break;
            case OptionType.SetStar:
                obj = m_OptionSetStar;
                break;
            case OptionType.CancelStar:
                obj = m_OptionCancelStar;
                break;
            case OptionType.FitValue:
                obj = m_OptionFitValue;
                break;
        }
        return obj;
    }
    /// <summary>
    /// 隐藏所有选项
    /// </summary>
    void HideAll()
    {
        // Covers the nine main-grid buttons only.
        UIUtils.SetActive(OptionAdd, false);
        UIUtils.SetActive(OptionForbid, false);
        UIUtils.SetActive(OptionPrivate, false);
        UIUtils.SetActive(OptionScan, false);
        UIUtils.SetActive(OptionDelete, false);
        UIUtils.SetActive(OptionReworkNotes, false);
        UIUtils.SetActive(OptionFollow, false);
        UIUtils.SetActive(OptionChangeOne, false);
        UIUtils.SetActive(OptionChangeBatch, false);
    }

    /// <summary>
    /// 当前的选项按钮的点击事件
    /// </summary>
    void OnScanClickEvent()
    {
        // Every handler with this guard logs an error and leaves the panel open when no friend is
        // selected.
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        HideObject();
        MainLogic.RequestViewInfocard(m_CurSelFriend.m_nRoleID);
    }

    void OnAddClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        HideObject();
        MainLogic.RequestAddFriend(m_CurSelFriend);
    }

    void OnDeleteClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        HideObject();
        // Friends are removed through FriendData and blacklisted players by a direct network
        // message. Other types remove nothing, but the list is still refreshed.
        switch (m_CurSelFriendType)
        {
            case FriendType.FriendList:
                FriendData.RequestRemoveFriend(m_CurSelFriend.m_nRoleID);
                break;
            case FriendType.BlackList:
                NetworkMgr.SendMsg(new GameMsg_C2S_RemoveBlackList()
                {
                    m_nRoleId = m_CurSelFriend.m_nRoleID
                });
                break;
        }

        //重新刷新一下列表
        friendItemListObj.SendMessage("InitList", m_CurSelFriendType, SendMessageOptions.DontRequireReceiver);
    }

    void OnForbidClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        HideObject();
        MainLogic.RequestForbidFriend(m_CurSelFriend);
    }
    void OnPrivateClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        HideObject();

        switch (whereComeFrom)
        {
            case UIFlag.ui_chat:
                //如果该ui是chat，急促是进入的私聊界面，那么直接发送消息即可。
                ChatWndParam param = new ChatWndParam();
                param.m_Name = FriendData.GetFriendDisplayName(m_CurSelFriend);
                param.m_RoleId = m_CurSelFriend.m_nRoleID;
                param.m_Channel = ChatChannel.Private;
                // DontRequireReceiver means no error is raised if rootGameObject has no
                // SetInputText receiver.
                rootGameObject.SendMessage("SetInputText", param, SendMessageOptions.DontRequireReceiver);
                break;
            default:
                //如果该ui不是聊天，那么需要打开并发送消息。
                ChatWndParam chatWndParam = new ChatWndParam();
                chatWndParam.m_RoleId = m_CurSelFriend.m_nRoleID;
                chatWndParam.m_Name = FriendData.GetFriendDisplayName(m_CurSelFriend);
                chatWndParam.m_Channel = ChatChannel.Private;
                UIMgr.ShowUISync(UIFlag.ui_chat, chatWndParam);
                break;
        }
    }

    //补加备注按钮
    void OnReworkNotesClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        HideObject();
        // The notes dialog is filled with the friend's current note before it is shown.
        friendUI_reworkNotes.setInputDefaltText(m_CurSelFriend.m_strNotes);
        friendUI_reworkNotes.setActiveTrue();
    }

    void OnFollowClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }

        // Nothing is hidden or sent until the player confirms; OnFollow runs as the yes callback.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Fri_Follow_Confirm"), OnFollow);
    }

    void OnFollow()
    {
        HideObject();
        // The field is public and is read when the player confirms, not when the button was
        // clicked, so it is checked again here.
        if (m_CurSelFriend != null)
        {
            FriendData.SendFriendFollowTryEnterRoomMsg(m_CurSelFriend.m_nRoleID);
        }
        else
        {
            Debug.LogError("FriendUI_OptionList.OnFollow m_CurSelFriend can not be null");
        }
    }
    /// <summary>
    /// Unlike the handlers above, this one hides the panel even when nothing is selected or no
    /// controller is assigned.
    /// </summary>
    void OnChangeGroup()
    {
        if (m_FriendCtrl != null && m_CurSelFriend != null)
        {
            m_FriendCtrl.OpenChangeUI(m_CurSelFriend);
        }
        HideObject();
    }

    void OnChangeBatchGroup()
    {
        if (m_FriendCtrl != null)
        {
            m_FriendCtrl.OpenBatchChangeUI();
        }
        HideObject();
    }

    /// <summary>
    /// 设置为好友按钮回调
    /// </summary>
    void OnClickSetStar()
    {
        // Each star request below starts a wait on its reply message type through MsgWaitMgr and
        // hides the panel.
        GameMsg_C2S_BecomeStarFriend req = new GameMsg_C2S_BecomeStarFriend();
        req.m_RoleId = m_CurSelFriend.m_nRoleID;
        NetworkMgr.SendMsg(req);
        MsgWaitMgr.StartWaiting(GameMsgType.S2C_BECOME_STAR_FRIEND);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击取消结好按钮回调
    /// </summary>
    void OnClickCancelStar()
    {
        // Cancelling needs a yes/no confirmation; SendCancelStarReq runs only on yes.
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("FriendStar_ConfrimCancel"), SendCancelStarReq);
    }

    void SendCancelStarReq()
    {
        GameMsg_C2S_CancelStarFriend req = new GameMsg_C2S_CancelStarFriend();
        req.m_RoleId = m_CurSelFriend.m_nRoleID;
        NetworkMgr.SendMsg(req);
        MsgWaitMgr.StartWaiting(GameMsgType.S2C_CANCEL_STAR_FRIEND);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 点击查看默契度
    /// </summary>
    void OnClickScanFitValue()
    {
        GameMsg_C2S_StarFriendProgress req = new GameMsg_C2S_StarFriendProgress();
        req.m_RoleId = m_CurSelFriend.m_nRoleID;
        NetworkMgr.SendMsg(req);
        MsgWaitMgr.StartWaiting(GameMsgType.S2C_STAR_FRIEND_PROGRESS);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置显示的项
    /// </summary>
    /// <param name="targetTran"></param>
    public void SetOptions(Transform targetTran)
    {
        //根据类型显示选项
        switch (m_CurSelFriendType)
        {
            // Friend-list entries get all eight main options. Types without a case here leave the
            // panel as it was, because Show is not called.
            case FriendType.FriendList:
                Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Forbid, OptionType.Delete, OptionType.ReworkNotes, OptionType.Follow,OptionType.ChangeGroup,OptionType.ChangeBatchGroup }, targetTran);
                break;
            case FriendType.PlayerMate:
                Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add }, targetTran);
                break;
            case FriendType.ChatFriend:
                Show(new OptionType[] {  OptionType.Scan, OptionType.Private, OptionType.Add }, targetTran);
                break;
            case FriendType.BlackList:
                Show(new OptionType[] { OptionType.Scan, OptionType.Add, OptionType.Delete }, targetTran);
                break;

            case FriendType.FindPlayer:
                Show(new OptionType[] { OptionType.Scan, OptionType.Add, OptionType.Forbid }, targetTran);
                break;
            case FriendType.NearPlayerList:
                Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add }, targetTran);
                break;
        }
    }

    void OnBlockClickEvent()
    {
        HideObject();
    }

    private void RefreshFollowBtn()
    {
        if (OptionFollow != null)
        {
            // If the selection or the player data is missing, an error is logged and the button
            // keeps its previous enabled state.
            if (m_CurSelFriend != null)
            {
                if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
                {
                    // Follow is enabled only when the friend is on the player's current line and
                    // in one of four room types. For example, a friend in a wedding room on
                    // another line gets a disabled button.
                    bool isEnable = (m_CurSelFriend.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID) &&
                        (m_CurSelFriend.m_nRoomType == CreateRoomType.Normal ||
                         m_CurSelFriend.m_nRoomType == CreateRoomType.WeddingRoom ||
                         m_CurSelFriend.m_nRoomType == CreateRoomType.Lantern ||
                         m_CurSelFriend.m_nRoomType == CreateRoomType.AmuseRoom);

                    OptionFollow.isEnabled = isEnable;
                }
                else
                {
                    Debug.LogError("FriendUI_OptionList.InitFollowBtn CommonLogicData.MainPlayer.RoleAttr can not be null");
                }
            }
            else
            {
                Debug.LogError("FriendUI_OptionList.InitFollowBtn m_CurSelFriend can not be null");
            }
        }
    }
    #endregion
}
