/*
 * Drives the room info card: it shows the line name, room number and name, the lock icon, the
 * host-only reset button and the couple intimacy indicator, and it swaps the card background to a
 * badge-specific atlas sprite. Awake saves the background's original atlas and sprite so that
 * SetBackgroudDefaultAltas can restore them later. ChangeRoomColor starts a coroutine that looks
 * up the badge data and loads the atlas asynchronously when it is not already available, then
 * applies it; missing data restores the original instead. ReleaseBackground restores the original
 * first and then releases the badge atlas. Clicking reset opens the settings panel and fills it
 * from the current room data.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Intimacy;
using PrideLor.Client.Logic.Couple;

/// <summary>
/// 房间信息。
/// </summary>
public class RoomUI_RoomInfomation : MonoBehaviour
{
    #region
    // 房间信息设置界面
    [SerializeField]
    RoomUI_RoomInfomationSet m_RoomInfoSet = null;
    // 房间所在线路名
    [SerializeField]
    private UILabel m_LineName = null;
    // 上锁图标
    [SerializeField]
    private UISprite m_LockIcon = null;
    // 房间号
    [SerializeField]
    private UILabel m_RoomId = null;
    // 房间名
    [SerializeField]
    private UILabel m_RoomName = null;
    // 房间底色
    [SerializeField]
    private UISprite m_RoomBackground = null;
    // 重置按钮
    [SerializeField]
    private UIImageButton m_ResetBtn = null;

    // 爱情亲密度的值
    [SerializeField]
    UILabel mIntimacyLabel;
    // 爱情亲密度对象
    [SerializeField]
    GameObject mIntimacyObj;

    // 房间背景的原始Atlas
    private UIAtlas mOriBGAtlas = null;
    // 房间背景的原始SpriteName
    string mOriBGSpriteName = string.Empty;
    #endregion

    #region
    /// <summary>
    /// Runs before any external update, so the saved atlas and sprite are the serialized look;
    /// every later restore relies on this snapshot.
    /// </summary>
    void Awake()
    {
        // 获取房间背景的原始Atlas
        mOriBGAtlas = m_RoomBackground.atlas;
        // 获取房间背景的原始SpriteName
        mOriBGSpriteName = m_RoomBackground.spriteName;

        // The line name is set only once, here; no other method in this class refreshes it.
        PlayerBase localPlayer = CommonLogicData.MainPlayer;
        // 只有自己玩家和房间线路栏都存在时进行以下设置
        if (localPlayer != null && m_LineName != null)
        {
            m_LineName.text = localPlayer.RoleAttr.CurLineName;
        }
    }

    /// <summary>
    /// 外部更新房间信息卡。
    /// </summary>
    /// <param name="id">房间id</param>
    /// <param name="name">房间名</param>
    public void UpdateRoomInfo(uint id, string name)
    {
        m_RoomName.text = name;
        // "D3" pads to at least three digits: id 7 shows "007", id 42 shows "042", and id 1234
        // stays "1234".
        m_RoomId.text = id.ToString("D3");
    }

    /// <summary>
    /// 改变房间背景。
    /// </summary>
    /// <param name="color">房间特效Id</param>
    public void ChangeRoomColor(byte color)
    {
        // Uses a coroutine because the badge atlas may need several frames to load before it can
        // be applied.
        StartCoroutine(GetSpriteFromRoomColor(color));
    }

    /// <summary>
    /// 通知房间锁的状态
    /// </summary>
    /// <param name="tolock"></param>
    public void UpdateRoomLock(bool tolock)
    {
        m_LockIcon.gameObject.SetActive(tolock);
    }

    ///<summary>
    /// 设置重置按钮是否显示
    /// </summary>
    /// <param name="ishost">是否是房主</param>
    public void SetAuthority(bool ishost)
    {
        // Non-hosts never see the reset button, so only the host can reach OnClickResetBtn.
        m_ResetBtn.gameObject.SetActive(ishost);
    }

    /// <summary>
    /// 点击“重置”按钮的回调
    /// </summary>
    void OnClickResetBtn()
    {
        // Activates the panel before PrepareReset, so each opening refills the inputs with the
        // current room name and password and discards unsent edits from an earlier opening.
        m_RoomInfoSet.gameObject.SetActive(true);
        m_RoomInfoSet.PrepareReset();
    }

    /// <summary>
    /// 释放房间背景精灵。
    /// </summary>
    /// <param name="roomBadgeInfoID">房间特效Id</param>
    public void ReleaseBackground( byte roomBadgeInfoID )
    {
        // An id with no badge entry does nothing, and the background stays as it is.
        var roomBadgeInfoData = StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (roomBadgeInfoData != null)
        {
            // 设置背景为原始状态
            SetBackgroudDefaultAltas();

            // By this point the background has already been switched back to the original atlas,
            // so it no longer points at the atlas being released.
            string strAtlasName = roomBadgeInfoData.m_RoomBackground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlasLoader.ReleaseUIAtlas(strAtlasName);
            }
        }
    }

    /// <summary>
    /// The indicator shows only when the caller asks for it and the player has a couple; the label
    /// text is refreshed either way, even while hidden.
    /// </summary>
    public void SetIntimacyState(bool isShowIntimacy)
    {
        mIntimacyObj.SetActive(isShowIntimacy && CoupleData.m_HasCouple);
        mIntimacyLabel.text = IntimacyData.GetIntimacyDes();
    }
    #endregion

    #region
    /// <summary>
    /// 根据房间特效更新背景。
    /// </summary>
    /// <param name="roomBadgeInfoID">房间特效Id</param>
    /// <returns>协程</returns>
    IEnumerator GetSpriteFromRoomColor(byte roomBadgeInfoID)
    {
        // Three outcomes: no badge entry or an empty atlas name restores the original background;
        // a found or loaded atlas applies the badge sprite; a failed load logs an error and leaves
        // the current background as it is.
        var roomBadgeInfoData = StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (roomBadgeInfoData != null)
        {
            string strAtlasName = roomBadgeInfoData.m_RoomBackground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                // A cached atlas is used directly, and the coroutine then finishes in the same
                // frame without yielding.
                UIAtlas backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (backgroundAtlas == null)
                {
                    // Steps the loader's enumerator by hand and waits one frame per step, so
                    // loading is spread over frames; whatever the loader yields is discarded.
                    IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    // Queried again because the load enumerator hands back no atlas itself; null
                    // here means the load failed.
                    backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                }
                if (backgroundAtlas != null)
                {
                    m_RoomBackground.atlas = backgroundAtlas;
                    m_RoomBackground.spriteName = roomBadgeInfoData.m_RoomBackground.m_SpriteName;
                }
                else
                {
                    Debug.LogError("Load room title background atlas failed.RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                // 设置背景为原始状态
                SetBackgroudDefaultAltas();
            }
        }
        else
        {
            // 设置背景为原始状态
            SetBackgroudDefaultAltas();
        }
    }
    #endregion

    /// <summary>
    /// 设置房间背景的原始状态。
    /// </summary>
    void SetBackgroudDefaultAltas()
    {
        // Restores the snapshot taken in Awake.
        m_RoomBackground.atlas = mOriBGAtlas;
        m_RoomBackground.spriteName = mOriBGSpriteName;
    }
}
