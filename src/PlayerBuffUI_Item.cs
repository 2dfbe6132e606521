/*
 * Drives one row of the player buff list. InitInfo takes a BuffInfo and places the unapply and
 * detail buttons. It picks a sprite or texture icon from the buff source data and shows the
 * remaining time. Texture icons load asynchronously through IconLoader or ExtraLoader and finish
 * in the matching callback; OnDisable resets the default texture and releases the load through the
 * same loader. While GetCdTime has armed the countdown, Update lowers the time once per second and
 * asks the controller for all buffs when it runs out. Sprite icons take their atlas from the
 * controller, so SetBuffCtrl comes before InitInfo.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.VIP;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Buff;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;

public class PlayerBuffUI_Item : CacheItemBase
{
    private PlayerBuffUI_Ctrl m_PlayerBuffCtrl = null;
    /// <summary>
    /// Set by GetCdTime: true for a positive time, false for -1. Update also clears it at zero, and
    /// InitInfo clears it first so a reused row stops its old countdown.
    /// </summary>
    private bool m_bNeedRefreshTime = false;
    /// <summary>
    /// Positions captured once in Awake; SetBtnPos always offsets from these, so reusing the row
    /// never piles up shifts.
    /// </summary>
    private Vector3 m_v3UnApplyOriPos = Vector3.zero;
    private Vector3 m_v3DetailOriPos = Vector3.zero;
    private Vector3 m_v3SprIconOriPos = Vector3.zero;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private UILabel m_LabelExpPercent = null;
    [SerializeField]
    private UILabel m_LabelTime = null;
    [SerializeField]
    private GameObject m_ContentPercent = null;
    [SerializeField]
    private GameObject m_BtnUnapply = null;
    [SerializeField]
    private UIDragPanelContents m_DragPanelContents = null;
    [SerializeField]
    private Texture2D m_DefaultTexture = null;
    [SerializeField]
    private UISprite m_SprIcon = null;
    [SerializeField]
    private UITexture m_TexIcon = null;
    [SerializeField]
    private GameObject m_BtnDetail = null;
    /// <summary>
    /// Used when only one button is visible: unapply moves down by this amount and detail moves up
    /// by it.
    /// </summary>
    [SerializeField]
    private float m_fOffsetY = 18f;

    /// <summary>
    /// Remaining time in seconds, since Update takes one off per elapsed second; -1 is shown as
    /// forever.
    /// </summary>
    private int m_Time = 0;
    private BuffInfo m_BuffInfo = null;
    private CBuffSrcInfo m_SrcBuffInfo = null;
    /// <summary>
    /// Key of the texture requested from a loader; non-empty tells OnDisable there is a load to
    /// release.
    /// </summary>
    private string m_LoadedItemName = null;
    /// <summary>
    /// SetIcon uses this with m_ItemInfo to skip reloading the icon for the same item.
    /// </summary>
    private uint m_ItemID = 0;
    private CItemInfo m_ItemInfo = null;
    /// <summary>
    /// Collects deltaTime until it reaches one second; the part past one second is dropped when it
    /// resets to 0.
    /// </summary>
    private float m_CalcTime = 0;

    void Awake()
    {
        m_v3UnApplyOriPos = m_BtnUnapply.transform.localPosition;
        m_v3DetailOriPos = m_BtnDetail.transform.localPosition;

        m_v3SprIconOriPos = m_SprIcon.cachedTransform.localPosition;
    }

    public void InitInfo(BuffInfo info)
    {
        m_bNeedRefreshTime = false;
        m_CalcTime = 0;
        m_BuffInfo = info;
        SetBtnPos(info, BuffDataMgr.GetBuffInfoByID(info.m_nBuffType));
        EnableLoadingTexture(false);
        // The percent block shows only for a positive percent, though the label text is set either
        // way.
        UIUtils.SetActive(m_ContentPercent, info.m_nPercent > 0);
        m_LabelExpPercent.text = info.m_nPercent + "%";

        m_SrcBuffInfo = BuffDataMgr.GetBuffSrcInfo(info.m_nBuffSrcType);
        if (m_SrcBuffInfo == null)
        {
        }
        else
        {
            // Exactly one of the sprite and texture widgets is active; every non-sprite icon type
            // uses the texture.
            UIUtils.SetActive<UISprite>(m_SprIcon, m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.Sprite);
            UIUtils.SetActive<UITexture>(m_TexIcon, !(m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.Sprite));

            if (m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.Sprite)
            {
                string strSpriteName = m_SrcBuffInfo.IconInfo.SpriteName;

                m_SprIcon.atlas = m_PlayerBuffCtrl.GetAtlasByName(m_SrcBuffInfo.IconInfo.AtlasName);
                //atlas 重置后BUG修复
                m_SprIcon.cachedTransform.localPosition = m_v3SprIconOriPos;
                // For source type 2 the VIP sprite for the current validity and level replaces the
                // configured name, drawn one unit lower in z. The field is put back so the next
                // call starts from the original: a z of 0 places the sprite at -1 and leaves the
                // field at 0.
                if (info.m_nBuffSrcType == 2)
                {
                    strSpriteName = VIPData.GetVIPSpriteName(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
                    m_v3SprIconOriPos.z -= 1;
                    m_SprIcon.cachedTransform.localPosition = m_v3SprIconOriPos;
                    m_v3SprIconOriPos.z += 1;
                }
                m_SprIcon.spriteName = strSpriteName;

                //自动缩放
                m_SprIcon.cachedTransform.parent.transform.localScale = new Vector3(m_SrcBuffInfo.Scale, m_SrcBuffInfo.Scale, 1.0f);
                // The parent takes the source's Scale, and the sprite itself takes the scale
                // GlobalFunc.SpriteScale gives for this atlas and sprite.
                UIUtils.SetLocalScale(m_SprIcon.cachedTransform, GlobalFunc.SpriteScale(m_SprIcon.atlas, strSpriteName));
            }
            else if (m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.IconTexture)
            {
                m_LoadedItemName = m_SrcBuffInfo.IconInfo.SpriteName;
                // The loading indicator stays on until LoadIconFinish hides it, in both the
                // success and failure branches.
                EnableLoadingTexture(true);
                IconLoader.LoadTextureAsync(m_LoadedItemName, LoadIconFinish);
            }
            else if (m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.ExtraTexture)
            {
                m_LoadedItemName = m_SrcBuffInfo.IconInfo.SpriteName;
                EnableLoadingTexture(true);
                ExtraLoader.LoadExtraTextureAsync(m_LoadedItemName, ExtraLoaderLoadIconFinish);
            }
            else if (m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.ItemIcon)
            {
                // Item-type icons resolve the item's icon name through ItemDataMgr and load it via
                // IconLoader.
                SetIcon(info.m_strItemType);
            }
        }

        // Runs for every source type, and also when no source info was found.
        ShowTime(info);
    }

    private void SetBtnPos(BuffInfo info, CBuffInfo cBufferInfo)
    {
        // With either piece missing, both buttons keep their earlier active state and position.
        if (info == null || cBufferInfo == null)
        {
            return;
        }

        if(m_BtnDetail == null || m_BtnUnapply == null)
        {
            return;
        }

        Vector3 localPos = Vector3.zero;
        UIUtils.SetActive(m_BtnUnapply, info.m_bCanRemove);
        UIUtils.SetActive(m_BtnDetail, !string.IsNullOrEmpty(cBufferInfo.Infomation));

        // With both buttons shown, each sits at its original spot.
        if (info.m_bCanRemove && !string.IsNullOrEmpty(cBufferInfo.Infomation))
        {
            m_BtnUnapply.transform.localPosition = m_v3UnApplyOriPos;
            m_BtnDetail.transform.localPosition = m_v3DetailOriPos;
            return;
        }
        if (info.m_bCanRemove)
        {
            // With the default offset of 18, an unapply button first at y 40 moves to y 22.
            localPos = m_v3UnApplyOriPos;
            localPos.y -= m_fOffsetY;
            m_BtnUnapply.transform.localPosition = localPos;
        }
        if (!string.IsNullOrEmpty(cBufferInfo.Infomation))
        {
            localPos = m_v3DetailOriPos;
            localPos.y += m_fOffsetY;
            m_BtnDetail.transform.localPosition = localPos;
        }
    }

    void ShowTime(BuffInfo info)
    {
        // Cleared first, so null info ends with GetCdTime(0), an empty label.
        m_Time = 0;
        if (info == null)
        {
        }
        else
        {
            m_Time = info.m_nLeftTime;
            // Activity buffs show fixed text and return before GetCdTime, so no countdown starts.
            if (info.m_nBuffSrcType == 3)
            {
                m_LabelTime.text = SystemTips.GetTipsContent("PlayerBuff_Activity");
                return;
            }
            // A type 1 buff with no time left falls back to the Matune of the main player's role
            // item of the same type. If no such item is found, m_Time stays at zero or below.
            if (info.m_nBuffSrcType == 1
                && m_Time <= 0)
            {
                PlayerBase mainPlayerBase = CommonLogicData.MainPlayer;
                if (mainPlayerBase != null
                    && mainPlayerBase.RoleItem != null)
                {
                    CItemBase roleItem = mainPlayerBase.RoleItem.GetItemByType(info.m_strItemType);
                    if (roleItem != null)
                    {
                        m_Time = roleItem.Matune;
                    }
                }

            }


        }
        // GetCdTime also decides whether Update keeps counting down.
        m_LabelTime.text = GetCdTime(m_Time);
    }

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadIconFinish(string strKey)
    {
        // A null texture swaps in the default texture and logs the key.
        Texture loadedTexture = IconLoader.GetTexture(strKey);
        if (loadedTexture != null)
        {
            m_TexIcon.mainTexture = loadedTexture;
            m_TexIcon.transform.localScale = CommonFunc.GetTextureScale(loadedTexture);
        }
        else
        {
            SetToDefaultBufferIcon();

            Debug.Log("PlayerBuffUI_Item SetIcon, There is no texture : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    private void ExtraLoaderLoadIconFinish(string srcName)
    {
        Texture loadedTexture = ExtraLoader.GetExtraTexture(srcName);
        if (loadedTexture != null)
        {
            m_TexIcon.mainTexture = loadedTexture;
            m_TexIcon.transform.localScale = CommonFunc.GetTextureScale(loadedTexture);
        }
        else
        {
            SetToDefaultBufferIcon();

            Debug.Log("PlayerBuffUI_Item SetIcon, There is no texture : " + srcName); 
        }
        EnableLoadingTexture(false);
    }

    void SetIcon(uint itemID)
    {
        //没有判断过，做一次初始化
        if ((m_ItemInfo == null) || m_ItemID == 0 || (m_ItemID != itemID))
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
            if (itemInfo != null)
            {
                m_LoadedItemName = itemInfo.m_strIcon;
                EnableLoadingTexture(true);
                IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
            }
            m_ItemInfo = itemInfo;
            m_ItemID = itemID;
        }
    }

    void OnDisable()
    {
        // Runs only when a load was started; the default texture goes back first so the released
        // one is no longer shown.
        if (!string.IsNullOrEmpty(m_LoadedItemName))
        {
            SetToDefaultBufferIcon();
            if (m_BuffInfo != null && m_SrcBuffInfo != null)
            {
                //这两种释放得分开
                if (m_SrcBuffInfo.IconInfo.BuffIconType == EBuffIconType.ExtraTexture)
                {
                    // Released through the same loader and callback it was requested with.
                    ExtraLoader.ReleaseExtraTexture(m_LoadedItemName, ExtraLoaderLoadIconFinish);
                }
                else
                {
                    IconLoader.ReleaseTexture(m_LoadedItemName, LoadIconFinish);
                }
            }
        }
        // Clearing these makes SetIcon load again after the row is re-enabled and set up.
        m_ItemInfo = null;
        m_LoadedItemName = null; 
    }

    public void SetBuffCtrl(PlayerBuffUI_Ctrl ctrl)
    {
        m_PlayerBuffCtrl = ctrl;
    }

    public void SetDragPanelContents(UIDraggablePanel dragpanel)
    {
        m_DragPanelContents.draggablePanel = dragpanel;
    }

    void OnClickUnApplyTransform()
    {
        // A yes/no box; confirming calls UnapplyBuffCallBk.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Transform_UnapplyBuffTips"), UnapplyBuffCallBk);
    }
    
    void OnClickDetailBtn()
    {
        if (m_BuffInfo != null)
        {
            CBuffInfo info = BuffDataMgr.GetBuffInfoByID(m_BuffInfo.m_nBuffType);
            if (info != null)
            {
                TipsBoxMgr.ShowOKTipsBox(info.Infomation);
            }
        }
    }

    private void UnapplyBuffCallBk()
    {
        // m_bCanRemove is checked again before the controller sends the request.
        if (m_PlayerBuffCtrl != null
            && m_BuffInfo != null
            && m_BuffInfo.m_bCanRemove)
        {
            m_PlayerBuffCtrl.RequestUnApply(m_BuffInfo);
        }
    }

    void Update()
    {
        if (m_bNeedRefreshTime)
        {
            m_CalcTime += Time.deltaTime;
            if (m_CalcTime >= 1.0f)
            {
                // Example: at 61 seconds, one second later m_Time is 60 and the label reads 01:00.
                m_Time--;
                m_LabelTime.text = GetCdTime(m_Time);
                // At zero the label is cleared, the countdown stops and the full buff list is
                // requested again.
                if (m_Time <= 0)
                {
                    // 时间到了主动再刷一遍
                    m_LabelTime.text = GetCdTime(0);
                    m_bNeedRefreshTime = false;
                    if(m_PlayerBuffCtrl != null)
                    {
                        m_PlayerBuffCtrl.RequestAllBuff();
                    }
                }
                m_CalcTime = 0;
            }
        }
    }

    string GetCdTime(int times)
    {
        string timestr = string.Empty;
        // -1 marks a permanent buff and stops the countdown.
        if (times == -1)
        {
            m_bNeedRefreshTime = false;
            timestr = SystemTips.GetTipsContent("ItemBag_Forever");
        }
        else if (times > 0)
        {
            m_bNeedRefreshTime = true;
            GameTime tempgametime  = new GameTime(times);
            // Days with hours when there is at least one day. Otherwise HH:MM:SS when there are
            // hours, else MM:SS. For example, Day 0, Hour 1, Minute 2, Second 5 gives 01:02:05.
            if (tempgametime.Day > 0)
            {
                timestr = tempgametime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + tempgametime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
            }
            else if (tempgametime.Hour > 0)
            {
                timestr = tempgametime.Hour.ToString("D2") + ":" + tempgametime.Minute.ToString("D2") + ":" + tempgametime.Second.ToString("D2");
            }
            else
            {
                timestr = tempgametime.Minute.ToString("D2") + ":" + tempgametime.Second.ToString("D2");
            }
        }
        // Zero and other negatives return an empty string and leave the refresh flag as it was.
        return timestr;
    }

    void SetToDefaultBufferIcon()
    {
        // This fallback texture is also used when a load fails or the row is disabled.
        m_TexIcon.mainTexture = m_DefaultTexture;
        m_TexIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }
}
