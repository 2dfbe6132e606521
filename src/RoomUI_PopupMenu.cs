/*
 * Shows the action menu for one room player and turns each button click into a request on
 * RoomUI_Control before hiding itself. It remembers that player's id, name, sex, role, position
 * and VIP data for those requests. Show places the panel and arrow relative to their Awake
 * positions and switches each menu entry on or off from the given lists. It then sizes background
 * sprites to the visible columns and repositions the grid. The seat widget decides which entries
 * appear or are greyed out; this class only applies those lists.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.DanceGroup;

public class RoomUI_PopupMenu : MonoBehaviour {
    [SerializeField]
    private RoomUI_Control m_Control;
    [SerializeField]
    private UIGrid m_CommonGrid;
    [SerializeField]
    private Vector4 m_BgPadding = Vector4.zero;
    [SerializeField]
    private Transform m_Arrow;
    [SerializeField]
    private RoomUI_InteractionCtrl m_RoomUI_InterCtr;

    [SerializeField]
    private GameObject[] m_GoMenus;
    [SerializeField]
    private UISprite[] m_Bgs;

    /// <summary>
    /// Filled in Show, so every button handler sends the values of the player the menu was opened
    /// for.
    /// </summary>
    private uint m_RoleID = 0;
    private string m_RoleName = string.Empty;
    private Sex_Type m_RoleSex;
    private RoleRoomType m_RoleType;
    private int m_RolePos = -1;
    private bool m_bIsVIP;                                         //  是否是VIP
    private ushort m_nVIPLevel;                                     //  VIP等级

    // 缓存重复使用对象
    private Transform m_CachedTransform;
    /// <summary>
    /// Local positions captured in Awake. Show adds its offsets to these rather than to the current
    /// position, so repeated openings do not drift.
    /// </summary>
    private Vector3 m_vCachedPos = Vector3.zero;
    private Vector3 m_vArrowChaedPos = Vector3.zero;

    /// <summary>
    /// Must run before Show, which relies on these cached values and on m_Arrow being assigned.
    /// </summary>
    void Awake() {
        m_CachedTransform = this.transform;
        this.m_vCachedPos = m_CachedTransform.localPosition;
        this.m_vArrowChaedPos = m_Arrow.localPosition;
    }

    #region 菜单按钮响应
    /// <summary>
    /// 请求显示个人资料卡
    /// </summary>
    private void OnInfocardBtnClick() {
        // Each handler sends its request with the stored player data and then closes the menu.
        this.m_Control.RequestShowCard(this.m_RoleID);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 添加好友按钮点击响应
    /// </summary>
    private void OnAddFriendBtnClick() {
        this.m_Control.RequestAddFriend(this.m_RoleID, this.m_RoleName, (byte)this.m_RoleSex, this.m_bIsVIP, this.m_nVIPLevel);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 拉黑响应
    /// </summary>
    private void OnAddBlackBtnClick() {
        this.m_Control.RequestAddBlack(this.m_RoleID, this.m_RoleName);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 聊天响应
    /// </summary>
    private void OnChatBtnClick() {
        this.m_Control.RequestChat(this.m_RoleID, this.m_RoleName);
        this.gameObject.SetActive(false);
    }

    private void OnKickBtnClick() {
        this.m_Control.RequestKickPlayer(this.m_RoleType, this.m_RolePos, this.m_RoleID);
        this.gameObject.SetActive(false);
    }

    private void OnSetHostBtnClick() {
        this.m_Control.RequestSetHost((byte)this.m_RoleType, (byte)this.m_RolePos);
        this.gameObject.SetActive(false);
    }

    private void OnAddToDanceGroupBtnClick() {
        this.m_Control.RequestAddToDanceGroup(this.m_RoleID);
        this.gameObject.SetActive(false);
    }

    private void OnCoupleBtnClick() {
        // Opens the couple request window directly with the stored id and name instead of going
        // through the controller.
        PrideLor.Client.Network.Couple.CoupleApplyData data = new PrideLor.Client.Network.Couple.CoupleApplyData();
        data.m_RoleId = this.m_RoleID;
        data.m_RoleName = this.m_RoleName;
        UIMgr.ShowUISync(UIFlag.ui_couple_apply, data);
        this.gameObject.SetActive(false);
    }

    private void OnInteractionBtnClick(){
        this.m_RoomUI_InterCtr.InitUIView(this.m_RoleID);
        this.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 撤销激活
    /// </summary>
    public void DisableAct() {
        // Resets the identity and seat fields; the sex and VIP fields keep their last values until
        // the next Show.
        this.m_RoleID = 0;
        this.m_RoleName = string.Empty;
        this.m_RoleType = RoleRoomType.None;
        this.m_RolePos = -1;
    }

    /// <summary>
    /// 判断是否显示舞团好友的舞团功能
    /// </summary>
    /// <returns></returns>
    private bool ShouldShowAddToDanceGroupBtn() {
        // 如果判断主人是否有加入舞团的权限、是否已集齐舞团服数据，否则不显示
        return (MyDanceGroupData.HasPower(AuthorityType.Auth_Application) && MyDanceGroupData.LoadOverMyDanceInfo > 0);
    }

    /// <summary>
    /// 显示菜单
    /// </summary>
    /// <param name="player"></param>玩家资料
    /// <param name="offset"></param>偏移
    /// <param name="arrowPos"></param>箭头位置
    public void Show(RoomPlayer player, Vector3 offset, Vector3 arrowPos, List<RoomMenuType> showList, List<RoomMenuType> disableList) {
        // 先激活
        this.gameObject.SetActive(true);
        // 计算位置，层叠在父容器上
        this.m_CachedTransform.localPosition = m_vCachedPos + offset;

        // Copies the target's data after the panel is activated and placed, ready for the button
        // handlers.
        m_RoleID = player.RoleID;
        m_RoleName = player.RoleName;
        m_RoleSex = player.RoleSex;
        m_RoleType = player.RoleType;
        m_RolePos = player.RolePos;
        m_bIsVIP = player.IsVIP;
        m_nVIPLevel = player.VIPLevel;
        // The arrow keeps its Awake x and z and takes only arrowPos.y.
        this.m_vArrowChaedPos.y = arrowPos.y;
        this.m_Arrow.localPosition = this.m_vArrowChaedPos;

        // 初始化菜单
        InitAllMenu(showList, disableList);
        // Backgrounds are sized from showList.Count, then the grid lays out the entries that
        // InitAllMenu left active.
        this.InitBgs(showList.Count);

        this.m_CommonGrid.Reposition();
    }

    /// <summary>
    /// 初始化背景图片
    /// </summary>
    /// <param name="itemCount"></param>
    private void InitBgs(int itemCount) {
        // Each background covers one column of the grid. A column holds maxPerLine items, or all
        // items when maxPerLine is 0. Full columns get maxScale, and the last column gets only its
        // remaining rows. With 5 items and maxPerLine 3, lineCount1 is 2: the first background is
        // 3 cells tall, the second (4 % 3 + 1) = 2 cells tall, and spare backgrounds are hidden.
        if (this.m_CommonGrid != null && this.m_Bgs != null) {
            float cellHeight = Mathf.Abs(this.m_CommonGrid.cellHeight);
            float cellWidth = Mathf.Abs(this.m_CommonGrid.cellWidth);
            float deltaWidth = m_BgPadding.y + m_BgPadding.w;
            float deltaHeight = m_BgPadding.x + m_BgPadding.z;
            int lineCount = (this.m_CommonGrid.maxPerLine > 0) ? this.m_CommonGrid.maxPerLine : itemCount;
            Vector3 maxScale = new Vector3(deltaWidth + cellWidth, cellHeight * this.m_CommonGrid.maxPerLine + deltaHeight, 1.0f);
            int lineCount1 = (itemCount - 1) / lineCount + 1;
            UISprite bg = null;
            Transform bgTransform = null;
            for (int i = 0; i < m_Bgs.Length; i++) {
                bg = m_Bgs[i];
                if (bg == null) continue;

                if (i < lineCount1) {
                    bg.gameObject.SetActive(true);
                    bgTransform = bg.cachedTransform;
                    if (bgTransform == null) continue;

                    if (i < lineCount1 - 1) {
                        bgTransform.localScale = maxScale;
                    } else {
                        bgTransform.localScale = new Vector3(deltaWidth + cellWidth, cellHeight * ((itemCount - 1) % lineCount + 1) + deltaHeight, 1.0f);
                    }

                    // Shifts each background right by i cell widths, offsets it by the w and x
                    // padding values, and corrects for its pivot.
                    CommonFunc.SetTransOffset(bgTransform, m_CommonGrid.transform.parent, new Vector3(i * m_CommonGrid.cellWidth - 0.5f * cellWidth - m_BgPadding.w, 0.5f * cellHeight + m_BgPadding.x, 0.0f) - Vector3.Scale(bgTransform.localScale, bg.pivotOffset));
                } else {
                    bg.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 刷新菜单
    /// </summary>
    private void InitAllMenu(List<RoomMenuType> showList, List<RoomMenuType> disableList) {
        GameObject goMenu = null;
        UIImageButton button = null;
        RoomMenuType menuType = RoomMenuType.Max;
        // m_GoMenus is indexed by RoomMenuType value, so its order must match the enum.
        for (byte i = 0; i < m_GoMenus.Length; i++){
            menuType = (RoomMenuType)i;
            goMenu = m_GoMenus[i];
            if (goMenu != null) {
                goMenu.SetActive(showList != null && showList.Contains(menuType));
                button = goMenu.GetComponent<UIImageButton>();
                if (button != null) {
                    // A null disable list leaves every visible button enabled.
                    button.isEnabled = disableList == null || !disableList.Contains(menuType);
                }
            }
        }
    }

    /// <summary>
    /// Hides the menu only if it is currently shown.
    /// </summary>
    private void OnClickHide() {
        if (this.gameObject.activeSelf) {
            this.gameObject.SetActive(false);
        }
    }
}
