/*
 * One entry in the blessing-card style list, showing a style's small texture, its unlock
 * conditions and whether it is the currently chosen style. InitItem stores the style info and
 * calls RefreshItem. RefreshItem starts an async icon load whose callback swaps the texture and
 * tracks which icon key is held, so ClearItemData can release it. Clicking sets a cooldown on the
 * owning WeddingBlessCard_Content, broadcasts BTNCLICKDELAY false so each live item disables its
 * collider, and asks the content to show the style. Unlock first checks intimacy and medal count,
 * then either confirms and sends an activate request or shows the requirements in red or green.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// 祝福卡样式Item
/// </summary>
public class WeddingCardStyleItem : OverlappedItemBase 
{
    [SerializeField]
    private UITexture m_StyleTexture;

    [SerializeField]
    private UILabel m_LoveMedalLabel;

    [SerializeField]
    private UILabel m_IntimacyLabel;

    [SerializeField]
    private UISprite m_SelectSprite;

    /// <summary>
    /// 条件节点
    /// </summary>
    [SerializeField]
    private GameObject m_Condition;

    /// <summary>
    /// 默认贴图
    /// </summary>
    [SerializeField]
    private UnityEngine.Texture m_DefaultTexture;

    /// <summary>
    /// 加载中贴图
    /// </summary>
    [SerializeField]
    private GameObject m_LoadingTexture;

    /// <summary>
    /// 点击解锁按钮
    /// </summary>
    [SerializeField]
    private GameObject m_UnlockBtn;

    /// <summary>
    /// 选择框
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    /// <summary>
    /// Enabled again in InitItem and switched by BTNCLICKDELAY broadcasts through OpenBtnCollider.
    /// </summary>
    [SerializeField]
    private BoxCollider m_ButtonCollider;

    /// <summary>
    /// 当前祝福卡界面
    /// </summary>
    private WeddingBlessCard_Content m_CardCtrl;

    /// <summary>
    /// 当前祝福卡样式信息
    /// </summary>
    private BlessCardStyleInfo m_CurStyleInfo;

    /// <summary>
    /// 当前祝福卡样式
    /// </summary>
    private string m_CurStyleName;

    /// <summary>
    /// 红色字体
    /// </summary>
    private string m_RedColorStr = "[DC143C]";

    /// <summary>
    /// 绿色字体
    /// </summary>
    private string m_GreenColorStr = "[2E8B57]";

    /// <summary>
    /// 结束标记
    /// </summary>
    private string m_ColorEnd = "[-]";

    /// <summary>
    /// cd时间
    /// </summary>
    private float m_DelayTime = 0.5f;

    /// <summary>
    /// 初始化祝福卡样式Item
    /// </summary>
    /// <param name="data"></param>
    public override void InitItem(System.Object data)
    {
        // The collider is re-enabled because an earlier BTNCLICKDELAY false broadcast may have
        // left it off.
        m_CurStyleInfo = data as BlessCardStyleInfo;
        m_ButtonCollider.enabled = true;
        RefreshItem();
    }

    public override void OnCreate()
    {
        base.OnCreate();
    }

    public override void OnHideItem()
    {
    }

    /// <summary>
    /// 刷新祝福卡样式Item
    /// </summary>
    public override void RefreshItem()
    {
        // The condition node and its labels appear only for locked styles. The loading indicator
        // stays on until LoadIconFinish runs.
        if (null != m_CurStyleInfo)
        {
            m_SelectSprite.gameObject.SetActive(false);
            m_Condition.SetActive(!m_CurStyleInfo.m_IsUnlocked);
            if (!m_CurStyleInfo.m_IsUnlocked)
            {
                m_LoveMedalLabel.text = m_CurStyleInfo.m_LoveMedal.m_nCount.ToString();
                m_IntimacyLabel.text = m_CurStyleInfo.m_Intimacy.ToString();
            }

            m_UnlockBtn.gameObject.SetActive(false);
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_CurStyleInfo.m_SmallTextureNmae, LoadIconFinish);
            RefreshItemSelectState();
        }

        if (m_CheckBox != null)
        {
            // Requires m_CardCtrl from SetOverlappedItemCtrl. The check is cleared while no radio
            // root is set, and then the root is restored to the content's transform.
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
            m_CheckBox.radioButtonRoot = m_CardCtrl.transform;
        }
    }

    /// <summary>
    /// 销毁祝福卡样式Item
    /// </summary>
    public override void DestroyItem()
    {
    }

    /// <summary>
    /// 设置符合界面节拍管理的逻辑脚本接口
    /// </summary>
    public override void SetOverlappedItemCtrl(object ctrl,UISimpleGrid grid)
    {
        m_CardCtrl = ctrl as WeddingBlessCard_Content;
    }

    public void ClearCheckedInstantly()
    {
        if (m_CheckBox != null)
        {
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
            m_CheckBox.radioButtonRoot = m_CardCtrl.transform;
        }
    }

    /// <summary>
    /// Releases the held icon and leaves the radio root null until the next RefreshItem sets it
    /// again.
    /// </summary>
    public void ClearItemData()
    {
        if (null != m_CurStyleName)
        {
            IconLoader.ReleaseTexture(m_CurStyleName, LoadIconFinish);
            m_CurStyleName = null;
        }
        m_CheckBox.radioButtonRoot = null;
        m_CheckBox.CheckedInstantly = false;
        m_CurStyleInfo = null;
    }

    /// <summary>
    /// 加载图片完成结束
    /// </summary>
    /// <param name="strKey">图片名称</param>
    private void LoadIconFinish(string strKey)
    {
        // On success a key that differs from the one already held releases the old texture first,
        // so the item keeps at most one icon. On failure the default texture is shown and any held
        // key is kept. The loading indicator is hidden either way.
        UnityEngine.Texture styleTexture = IconLoader.GetTexture(strKey);

        if (null != styleTexture)
        {
            SetSmallTexture(styleTexture);
            //保存此次加载的图片key
            if (m_CurStyleName != strKey)
            {
                if(null != m_CurStyleName)
                {
                    IconLoader.ReleaseTexture(m_CurStyleName, LoadIconFinish);
                }
                m_CurStyleName = strKey;
            }          
        }
        else
        {
            SetSmallTexture(m_DefaultTexture);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 设置加载后的祝福卡样式图片
    /// </summary>
    /// <param name="styleTexture">祝福卡图片</param>
    private void SetSmallTexture(UnityEngine.Texture styleTexture)
    {
        if (m_StyleTexture != null)
        {
            m_StyleTexture.mainTexture = styleTexture;
            m_StyleTexture.cachedTransform.localScale = CommonFunc.GetTextureScale(styleTexture);
        }
    }

    /// <summary>
    /// 启用贴图加载
    /// </summary>
    /// <param name="isEnable">是否启动中</param>
    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
             m_LoadingTexture.SetActive(isEnable);
        }
    }

    #region Btn Event
    /// <summary>
    /// 点击某个祝福卡类型Item
    /// </summary>
    private void OnClickTypeItem()
    {
        // Sets the content's cooldown and disables every listening item's collider before asking
        // the content to show this style.
        if (m_CardCtrl != null)
        {
            m_CardCtrl.m_CutDownTime = m_DelayTime;
            Messenger<bool>.Broadcast("BTNCLICKDELAY", false, MessengerMode.DONT_REQUIRE_LISTENER);
			if (m_CurStyleInfo != null)
			{
				m_CardCtrl.RefreshBlessCardStyle(m_CurStyleInfo.m_StyleID);
			}
        }
    }

    /// <summary>
    /// 选择祝福卡类型事件
    /// </summary>
    /// <param name="isChecked">是否已经选择</param>
    private void OnSelectTypeItem(bool isChecked)
    {
        // A checked item calls ShowItem(false), which shows the unlock button for a locked style.
        // For an unlocked style whose button is visible, RefreshItem runs and hides it.
        ShowItem(!isChecked);
    }

    private void ShowItem(bool isShow)
    {
        if (m_UnlockBtn != null && m_CurStyleInfo != null && !m_CurStyleInfo.m_IsUnlocked)
        {
            m_UnlockBtn.SetActive(!isShow);
        }
        else
        {
            if(m_UnlockBtn.gameObject.activeSelf)
            {
                RefreshItem();
            }
        }
    }

    /// <summary>
    /// 刷新祝福卡样式选择状态
    /// </summary>
    private void RefreshItemSelectState()
    {
        // Called only from RefreshItem after its null check on m_CurStyleInfo. The mark shows when
        // this style id equals the card's current style id.
        if (BlessCardData.m_BlessCardInfo != null
            && m_CurStyleInfo.m_StyleID == BlessCardData.m_BlessCardInfo.m_StyleId)
        {
            m_SelectSprite.gameObject.SetActive(true);
        }
        else
        {
            m_SelectSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>  
    /// 请求选择祝福卡类型
    /// </summary>
    private void RequestSelectedStyle()
    {
        if (m_CurStyleInfo != null) 
        {
            // Sends the selection and waits for the success reply type.
            GameMsg_C2S_SelectBlessCardStyle msg = new GameMsg_C2S_SelectBlessCardStyle() 
            {
                m_SelectStyleID = m_CurStyleInfo.m_StyleID
            };
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SelectBlessCardStyleSuc);
        }
    }

    /// <summary>
    /// 点击解锁
    /// </summary>
    private void OnClickUnlock() 
    {
        // The medal count is the main player's total of the medal item and stays 0 when the
        // player, items or medal data are missing. For example, 5 medals required with 3 owned
        // shows the medal count in red, while 100 intimacy required with 120 on the couple info
        // shows it in green.
        if (m_CurStyleInfo != null && BlessCardData.m_BlessCardInfo != null) 
        {
            string tipString = null;

            uint curMedalCount = 0;
            PlayerBase playerBase = CommonLogicData.MainPlayer;
            if (playerBase != null && playerBase.RoleItem != null && m_CurStyleInfo.m_LoveMedal != null)
            {
                curMedalCount = playerBase.RoleItem.GetAllItemTotalCount(m_CurStyleInfo.m_LoveMedal.m_nItemID);
            }
            //条件满足
            if (BlessCardData.m_BlessCardInfo.m_intimacy >= m_CurStyleInfo.m_Intimacy
                && curMedalCount >= m_CurStyleInfo.m_LoveMedal.m_nCount)
            {
                // The first tip argument is empty and the second is the required medal count; a
                // Yes answer calls UnlockNewStyle.
                tipString = SystemTips.GetTipsContent("BlessCardStyle_ConfirmUnlock", new string[] { string.Empty, m_CurStyleInfo.m_LoveMedal.m_nCount.ToString() });
                TipsBoxMgr.ShowYesNoTipsBox(tipString, UnlockNewStyle);
            }
            else
            {
                string medalCountString = null;
                string intimacyString = null;
                //爱情勋章不够
                if (m_CurStyleInfo.m_LoveMedal.m_nCount > curMedalCount)
                {
                    medalCountString = m_RedColorStr + m_CurStyleInfo.m_LoveMedal.m_nCount.ToString() + m_ColorEnd;
                }
                else
                {
                    medalCountString = m_GreenColorStr + m_CurStyleInfo.m_LoveMedal.m_nCount.ToString() + m_ColorEnd;
                }

                //亲密度不够
                if (m_CurStyleInfo.m_Intimacy > CoupleData.m_MyCoupleInfo.m_Intimacy)
                {
                    intimacyString = m_RedColorStr + m_CurStyleInfo.m_Intimacy.ToString() + m_ColorEnd;
                }
                else
                {
                    intimacyString = m_GreenColorStr + m_CurStyleInfo.m_Intimacy.ToString() + m_ColorEnd;
                }
                tipString = SystemTips.GetTipsContent("BlessCardStyle_Resentful", new string[] { string.Empty, medalCountString, intimacyString });
                TipsBoxMgr.ShowOKTipsBox(tipString);
            }
        }
    }

    /// <summary>
    /// 解锁新的祝福卡类型
    /// </summary>
    private void UnlockNewStyle() 
    {
        if (m_CurStyleInfo != null) 
        {
            // Sends the activation and waits on the activation-failed reply type.
            GameMsg_C2S_ActivateBlessCardStyle msg = new GameMsg_C2S_ActivateBlessCardStyle() 
            {
                m_StyleID = m_CurStyleInfo.m_StyleID
            };

            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ActivateBlessCardStyleFailed);
        }
    }

    #endregion

    private void OpenBtnCollider(bool enabled)
    {
        if (null != m_ButtonCollider)
        {
            m_ButtonCollider.enabled = enabled;
        }
    }

    /// <summary>
    /// The listener added here is removed in OnDestroy, so only live items react to BTNCLICKDELAY.
    /// </summary>
    void Awake()
    {
        Messenger<bool>.AddListener("BTNCLICKDELAY", OpenBtnCollider);
    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("BTNCLICKDELAY", OpenBtnCollider);
    }
}
