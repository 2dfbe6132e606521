/*
 * Shows one reward cell. InitItem accepts either a RewardItemElem or a boxed KeyValuePair of
 * ItemNumerical_Type and amount. RefreshItem resolves the item info through ItemDataMgr, writes
 * the amount or a duration label, and starts an asynchronous icon load through IconLoader with
 * LoadIconFinish as its callback. The requested texture name is kept so that the next refresh or
 * DestroyItem can release it with the same callback.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using System.Collections.Generic;

/// <summary>
/// 动感星球签到奖励界面单元项
/// </summary>
public class StarShowRewardUnit : OverlappedItemBase
{
    /// <summary>
    /// 奖励数量
    /// </summary>
    [SerializeField]
    private UILabel m_OtherLabel = null;
    /// <summary>
    /// 奖励道具
    /// </summary>
    [SerializeField]
    private UITexture m_IconSprite = null;

    [SerializeField]
    private Texture2D m_DefaultTexture = null;

    [SerializeField]
    private GameObject m_LoadingTexture = null;
    /// <summary>
    /// Name of the texture currently requested; while it is non-empty, that texture must be
    /// released before a new one is requested.
    /// </summary>
    private string m_LoadTextureName = null;

    RewardItemElem m_Elem = null;
    /// <summary>
    /// Nullable so that the absence of a money entry can be told apart from a zero amount.
    /// </summary>
    KeyValuePair<ItemNumerical_Type, int>? m_MoneyPair = null;

    /*******************************
     * 公有方法 (ALL Public Method)
     * ****************************/
    #region 实现OverlappedItemBase抽象方法
    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void InitItem(object data)
    {
        m_Elem = data as RewardItemElem;
        // Each `as` yields null for the other kind, so at most one of the two fields is set;
        // unrelated data leaves both null.
        m_MoneyPair = data as KeyValuePair<ItemNumerical_Type, int>?;
        RefreshItem();
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    public override void RefreshItem()
    {
        CItemInfo itemInfo = null;
        // An item element takes precedence over a money pair.
        if (m_Elem != null)
        {
            itemInfo = ItemDataMgr.GetByID(m_Elem.ItemId);
            if (itemInfo != null)
            {
                if (itemInfo.IsCloth())
                {
                    // Clothing shows a time span taken from the element's own duration value;
                    // other items show their count, for example "x3".
                    m_OtherLabel.text = GetTimeStr(m_Elem.m_nMatune, itemInfo);
                }
                else
                {
                    m_OtherLabel.text = "x" + m_Elem.Count;
                }
            }
        }
        else if(m_MoneyPair != null)
        {
            itemInfo = ItemDataMgr.GetByNumType(m_MoneyPair.Value.Key);
            if (itemInfo != null)
            {
                m_OtherLabel.text = "x" + m_MoneyPair.Value.Value;
            }
        }

        // If no item info is found, only an error is logged, and the label and icon keep what they
        // showed before.
        if (itemInfo != null)
        {
            EnableLoadingTexture(true);
            // Releasing the previous name before the new request keeps a reused cell from holding
            // two textures at once.
            if (!string.IsNullOrEmpty(m_LoadTextureName))
            {
                IconLoader.ReleaseTexture(m_LoadTextureName, LoadIconFinish);
                m_LoadTextureName = null;
            }
            m_LoadTextureName = itemInfo.m_strIcon;
            IconLoader.LoadTextureAsync(m_LoadTextureName, LoadIconFinish);
        }
        else
        {
            Debug.LogError("StarShowRewardUnit.RefreshItem m_Elem can not find");
        }
    }
    /// <summary>
    /// 释放数据
    /// </summary>
    public override void DestroyItem()
    {
        if (m_IconSprite != null)
        {
            //释放道具
            SetIcon(m_DefaultTexture);
        }
        if (!string.IsNullOrEmpty(m_LoadTextureName))
        {
            IconLoader.ReleaseTexture(m_LoadTextureName, LoadIconFinish);
            m_LoadTextureName = null;
        }
    }

    /// <summary>
    /// 空方法
    /// </summary>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }

    #endregion

    /*******************************
     * 私有方法 (ALL Private Method)
     * ****************************/
    #region 辅助逻辑方法

    string GetTimeStr(int validTime, CItemInfo itemInfo)
	{
		string str = " ";
		// A value of 0 falls back to the item's default duration, -1 returns the "forever" text,
		// and anything below -1 returns a single space.
		if(validTime > -1)													//时装
		{
			if(0 == validTime)
				validTime = itemInfo.m_nMatune;
			
			GameTime m_GameTime = new GameTime(validTime);

			// When there are days, minutes are dropped. For example, 2 days and 5 hours gives "
			// 2<day>5<hour>". With no days, only nonzero hours and minutes are added, so an
			// all-zero span stays " ".
			if(m_GameTime.Day > 0)											//大于1天
			{
				str = str + m_GameTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
				if(m_GameTime.Hour > 0)										//大于1小时
					str = str + m_GameTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				
			}
			else
			{
				if(m_GameTime.Hour > 0)
					str = str + m_GameTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				
				if(m_GameTime.Minute > 0)
					str = str + m_GameTime.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
			}
		}
		else if(-1 == validTime)
		{
			str = SystemTips.GetTipsContent("ItemBag_Forever");
		}
		
		return str;
	}

    /// <summary>
    /// 道具加载完成
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            // The old y scale is captured before SetIcon replaces the scale with one derived from
            // the texture. For head border icons, scaling by old/new y restores the old height but
            // keeps the new aspect ratio. For example, old y 80 with a new scale of (100, 50)
            // gives a ratio of 1.6 and a final scale of (160, 80).
            float height = m_IconSprite.cachedTransform.localScale.y;
            SetIcon(tex);
            if (HeadBorderMgr.IsHeadBorder(strKey))
            {
                height = height / (m_IconSprite.cachedTransform.localScale.y);
                m_IconSprite.cachedTransform.localScale = Vector3.Scale(m_IconSprite.cachedTransform.localScale, new Vector3(height, height, 1f));
            }
        }
        else if (m_DefaultTexture != null)
        {
            SetIcon(m_DefaultTexture);
        }
        // The loading node is hidden on every path, whether or not a texture arrived.
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 显示或隐藏加载节点
    /// </summary>
    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }

    private void SetIcon(Texture spName)
    {
        m_IconSprite.mainTexture = spName;
        // The widget's scale is derived from the texture through CommonFunc.GetTextureScale, so
        // every icon change also resizes the widget.
        m_IconSprite.cachedTransform.localScale = PrideLor.Client.Common.CommonFunc.GetTextureScale(spName);
    }
    #endregion
}
