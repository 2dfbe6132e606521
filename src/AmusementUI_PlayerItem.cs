/*
 * Displays one slot of the room's seat grid, showing either a seated player or an empty seat.
 * InitItem stores the slot index and RefreshItem reads that index's entry from AmusementData. An
 * AmusementPlayer fills the player view and makes a click open the guest menu. A RoomPosState
 * shows the open or closed seat and makes a click invite. The portrait loads through a coroutine
 * helper and is released on disable and destroy. The control comes from SetOverlappedItemCtrl, and
 * the click handlers do nothing without it.
 */
#region using

using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Amusement;

#endregion


using UnityEngine;

public class AmusementUI_PlayerItem : OverlappedItemBase
{
    #region 成员变量

    [SerializeField] private UIImageButton m_ImageButton;

    [SerializeField] private  UILabel   m_Guest;

    [SerializeField] private  UIButtonMessage   m_Button;

    [SerializeField] private  UIOverlappedContents m_OverlappedContents;

    [SerializeField] private  GameObject  m_objMenuHook;

    [SerializeField] private GameObject m_GoHost;

    [SerializeField] private UISprite m_picGuestPosition;

    [SerializeField]
    private Glob_UIPhoto m_Photo;

    [SerializeField]
    private UISprite        m_SprVip;

    /// <summary>
    /// 自选性别显示
    /// </summary>
    [SerializeField]
    private UISprite[] m_SprSexArr;

    [SerializeField]
    private GameObject m_GoPlayer;

    [SerializeField]
    private GameObject m_GoSeat;

    /// <summary>
    /// 开放座位
    /// </summary>
    [SerializeField]
    private GameObject m_GoSeatOpen;
    /// <summary>
    /// 关闭座位
    /// </summary>
    [SerializeField]
    private GameObject m_GoSeatClose;

    /// <summary>
    /// 脚本指针
    /// </summary>
    private AmusementUI_Control m_Control;

    /// <summary>
    /// 显示对应客人的信息
    /// </summary>
    public AmusementPlayer m_GuestInfo;

    /// <summary>
    /// 对应的RoleId
    /// </summary>
    public uint m_GuestId;

    /// <summary>
    /// 客人昵称
    /// </summary>
    private string              m_GuestRoleName = string.Empty;

    /// <summary>
    /// 加载头像协程
    /// </summary>
    private CoroutineHelper<AmusementPlayer> m_LoadPhotoCor;

    /// <summary>
    /// 显示该item的位置
    /// </summary>
    private int m_Index;

    /// <summary>
    /// 对象的左键响应
    /// </summary>
    private Callback            m_OnClickHandle;

    #endregion

    #region 基础方法

    /// <summary>
    /// The menu hook starts hidden.
    /// </summary>
    private void Start()
    {
        EnableMenuHook(false);
    }

    /// <summary>
    /// Disabling the item stops any running portrait load and frees the current portrait.
    /// </summary>
    private void OnDisable()
    {
        ReleasePhoto();
    }

    #endregion

    #region 自定义方法

    private IEnumerator LoadPhoto(AmusementPlayer player)
    {
        if (null == m_Photo)
        {
            yield break;
        }

        if (player == null)
        {
            Debug.LogError("AmusementUI_GuestItem.LoadPhoto m_GuestInfo can not be null");
        }

        // The previous portrait is released before the new one is requested, so a recycled slot
        // does not keep showing the last player.
        m_Photo.ReleasePhoto();
        
        var itor = m_Photo.LoadPhoto(player.m_RoleId, (Sex_Type) player.m_RoleSex,
                                                 PhotoType.Small);

        // The photo loader's enumerator is stepped once per frame inside this coroutine, so the
        // helper can stop the whole load.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void SetPlayerItem(AmusementPlayer info)
    {
        if (m_ImageButton != null)
        {
            // The button is re-enabled first because SetSeatItem may have disabled it when this
            // slot last held an empty seat.
            m_ImageButton.isEnabled = true;
        }

        m_GuestInfo = info;

        if (info != null)
        {
            m_Guest.text = info.m_RoleName;

            SetVIPColor(info.m_IsVIP, info.m_VIPLevel);

            m_GuestId = info.m_RoleId;
            m_GuestRoleName = info.m_RoleName;

            //预处理头像
            if (m_picGuestPosition != null)
            {
                bool isShow = false;

                // The main player's marker takes precedence over the dance group teacher marker.
                // Any other player shows no marker.
                if (CommonLogicData.IsMainPlayer(info.m_RoleId))
                {
                    isShow = true;
                    m_picGuestPosition.spriteName = "titai_zj";
                }
                else if (info.m_DanceGroupPos == (int)EDanceGroupPos.DanceGroupPos_Teacher)
                {
                    isShow = true;
                    m_picGuestPosition.spriteName = "wt_4";
                }
                else
                {
                    isShow = false;
                }

                // MakePixelPerfect resizes the sprite to the sprite just chosen.
                m_picGuestPosition.MakePixelPerfect();

                m_picGuestPosition.gameObject.SetActive(isShow);
            }

            SetSex(info.m_RoleSex);

            // The helper is created once per item and reused for later players.
            if (m_LoadPhotoCor == null)
            {
                m_LoadPhotoCor = new CoroutineHelper<AmusementPlayer>(this, LoadPhoto);
            }
            
            if (m_LoadPhotoCor != null)
            {
                // A load is started for every new player, passing the player through to LoadPhoto.
                m_LoadPhotoCor.StartCoroutine(info, true);
            }

            //房主Flag
            UIUtils.SetActive(m_GoHost, info.m_IsHost);

        }
        else
        {
            Debug.LogError("AmusementUI_PlayerItem.SetGuestItem info can not be null");
        }
    }

    public void SetBtnMessageTarget(GameObject targetObj)
    {
        if (m_Button != null)
        {
            m_Button.target = targetObj;
        }
        else
        {
            Debug.LogError("AmusementUI_GuestItem SetBtnMessageTarget,m_Button can not be null.");
        }

    }
    

    private void ReleasePhoto()
    {
        if (null != m_LoadPhotoCor)
        {
            m_LoadPhotoCor.StopCoroutine();
        }

        if (null != m_Photo)
        {
            m_Photo.ReleasePhoto();
        }
    }

    /// <summary>
    /// 开通VIP玩家名字高亮
    /// </summary>
    /// <param name="bIsVIP"></param>
    /// <param name="nVIPLevel"></param>
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort vipId = 0;
        // The color key stays 0 unless the player is VIP with a level above 0. A non-VIP at level
        // 3 still uses 0, and opaque black is the fallback color passed in.
        if (bIsVIP && nVIPLevel > 0)
        {
            vipId = nVIPLevel;
        }

        m_Guest.color = VIPData.GetVIPNameColor(vipId, new Color(0, 0, 0, 1));

        if (null != m_SprVip && null != m_SprVip.atlas)
        {
            m_SprVip.spriteName = VIPData.GetVIPSpriteName(bIsVIP, nVIPLevel);
            // The VIP sprite is rescaled to the size returned for that sprite in its atlas. This
            // is skipped when no atlas is assigned.
            m_SprVip.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SprVip.atlas, m_SprVip.spriteName);
        }
    }
    #endregion

    #region 公开方法

    /// <summary>
    ///是否开启Menu
    /// </summary>
    public void EnableMenuHook(bool isEnable)
    {
        if (m_objMenuHook != null)
        {
            m_objMenuHook.SetActive(isEnable);
        }
        else
        {
            Debug.LogError("AmusementUI_GuestItem EnableMenuHook,m_objMenuHook can not be null.");
        }
    }

    public override void InitItem(object data)
    {
        // The data must be a boxed int, or the cast throws before any refresh.
        m_Index = (int)data;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        object playerInfo = AmusementData.GetSeatDataByIndex(m_Index);
        if (null != playerInfo)
        {
            // Only these two exact types are handled. A null or any other entry changes nothing,
            // so the previous view and click handler stay in place.
            Type t = playerInfo.GetType();
            if (t == typeof(AmusementPlayer))
            {
                UIUtils.SetActive(m_GoPlayer, true);
                UIUtils.SetActive(m_GoSeat, false);
                SetPlayerItem(playerInfo as AmusementPlayer);
                //已有人
                m_OnClickHandle = OnClickPlayer;
            }
            else if (t == typeof(RoomPosState))
            {
                UIUtils.SetActive(m_GoSeat, true);
                UIUtils.SetActive(m_GoPlayer, false);
                RoomPosState pos = (RoomPosState)playerInfo;
                SetSeatItem(pos);
                //邀请OR加锁OR加备用
                m_OnClickHandle = OnClickInvite;
            }
        }
    }

    /// <summary>
    /// 设置空座状态
    /// </summary>
    /// <param name="amusementSeat">状态</param>
    private void SetSeatItem(RoomPosState amusementSeat)
    {
        if (m_ImageButton != null)
        {
            //如果我是房主 且当前座位是开启状态
            m_ImageButton.isEnabled = AmusementData.m_IsHost && amusementSeat == RoomPosState.Open;
        }

        // The open and closed seat visuals are mutually exclusive, and the host flag is always
        // cleared on an empty seat.
        UIUtils.SetActive(m_GoSeatOpen, amusementSeat == RoomPosState.Open);
        UIUtils.SetActive(m_GoSeatClose, amusementSeat == RoomPosState.Close);
        UIUtils.SetActive(m_GoHost, false);
    }

    public override void DestroyItem()
    {
        ReleasePhoto();
    }

    /// <summary>
    /// 设置控制对象
    /// </summary>
    /// <param name="ctrl"></param>
    /// <param name="grid"></param>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // A ctrl of any other type leaves m_Control null, which silences OnClickPlayer and
        // OnClickInvite.
        m_Control = ctrl as AmusementUI_Control;
    }

    /// <summary>
    /// 设置排序
    /// </summary>
    /// <param name="grid"></param>
    public override void SetOverlappedContent(UIOverlappedGrid grid)
    {
        if (null != m_OverlappedContents)
        {
            // The grid is handed to the overlapped contents before the base class runs its own
            // setup.
            m_OverlappedContents.Grid = grid;
        }

        base.SetOverlappedContent(grid);

    }
    #endregion

    #region 自选性别显示
    private void SetSex(byte sex)
    {
        if (m_SprSexArr != null)
        {
            UISprite sprSex = null;
            // Only the sprite whose index equals the sex value is shown. For sex 1, element 1 is
            // active and the rest are hidden, and a value past the array end hides them all.
            for(byte loop = 0; loop < m_SprSexArr.Length; loop++)
            {
                sprSex = m_SprSexArr[loop];

                if (sprSex == null)
                {
                    continue;
                }

                //已经保证了安全
                sprSex.gameObject.SetActive(loop == sex);
            }
        }
    }

    #endregion

 #region 响应事件

    private void OnClick()
    {
        // Nothing happens until RefreshItem has chosen a handler.
        if (null != m_OnClickHandle)
        {
            m_OnClickHandle();
        }
    }

	private void OnClickOpenSeat()
	{
        if (AmusementData.m_IsHost)
        {
            //OpenSeat
            AmusementMsgSender.SendChangeAmuseRoomPosStateMsg(RoomPosState.Open);
        }
	}

	private void OnClickCloseSeat()
	{
        if (AmusementData.m_IsHost)
        {
            //closeSeat
            AmusementMsgSender.SendChangeAmuseRoomPosStateMsg(RoomPosState.Close);
        }
    }

    //左键点击玩家
     private void OnClickPlayer()
     {
         // Clicking one's own entry does nothing. Other players are passed to the control as this
         // item's game object.
         if (m_GuestId != CommonLogicData.MainPlayerID && null != m_Control)
         {
             m_Control.OnClickGuestItem(gameObject);
         }
     }

    //左键点击发送邀请
	private void OnClickInvite()
	{
        // Only the host can start an invite from an empty seat.
        if (AmusementData.m_IsHost && null != m_Control)
        {
            m_Control.OnClickInviteBtn();
        }
	}
 #endregion

}
