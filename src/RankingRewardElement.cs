/*
 * One reward cell in a drag panel: it shows the item's name, an icon loaded asynchronously, an
 * effect-level badge and a count or duration text. OnShow records the icon key and starts the
 * load; LoadIconFinish applies the texture, or the default one when the lookup fails. OnHideItem
 * releases that load with the same callback and restores the default icon, so the cell can be
 * reused. The text depends on the item kind: a unit count, an "x" count or a time span.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Cloth;

public class RankingRewardElement : DragpanelItem
{
    [SerializeField]
    UITexture m_ElementSprite; // 道具图片

    [SerializeField]
    UILabel m_ElementCount; // 道具数量

    [SerializeField]
    Texture2D m_DefaultTexture;

    [SerializeField]
    UISprite m_SpriteEffectLevel = null;

    [SerializeField]
    UILabel m_Namelbl;

    /// <summary>
    /// Icon key requested by the last OnShow; OnHideItem releases it and then sets it to null.
    /// </summary>
    private string m_TextureNmae = string.Empty;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// Load callback: when IconLoader returns no texture for the key, the default texture is used
    /// instead.
    /// </summary>
    void LoadIconFinish(string strKey)
    {
        Texture t = IconLoader.GetTexture(strKey);
        if (t != null)
        {
            SetIcon(t);
        }
        else
        {
            // 换默认图片
            SetIcon(m_DefaultTexture);
        }
    }

    private void SetIcon(Texture tex)
    {
        m_ElementSprite.mainTexture = tex;
        // The transform is rescaled to match each new texture, the default one included.
        m_ElementSprite.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
    }

    private void SetText(string text)
    {
        m_ElementCount.text = text;
    }

    /// <summary>
    /// Level stays 0 unless the item can take an effect seal and static seal data exists for its
    /// type; at level 0 the badge is hidden.
    /// </summary>
    void RefreshClothEffect(CItemInfo itemInfo)
    {
        ushort level = 0;
        if (itemInfo != null)
        {
            if (itemInfo.IsEffectSealExpandable())//衣服拥有支持附魔
            {
                ClothEffectSealInfo sealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
                if (sealInfo != null)
                {
                    level = sealInfo.Level;
                }
            }

        }

        if (m_SpriteEffectLevel != null)
        {
            m_SpriteEffectLevel.gameObject.SetActive(level != 0);
        }

        if (level != 0 && m_SpriteEffectLevel != null)
        {
            // A level of 3 selects the sprite "fys_3", and that sprite's scale is applied to the
            // badge.
            string strLevel = "fys_" + level;
            m_SpriteEffectLevel.spriteName = strLevel;
            m_SpriteEffectLevel.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, strLevel);
        }
    }

    public override void OnHideItem()
    {
        base.OnHideItem();
        if (!string.IsNullOrEmpty(m_TextureNmae))
        {
            // Releases with the same callback that was passed to LoadTextureAsync in OnShow.
            IconLoader.ReleaseTexture(m_TextureNmae, LoadIconFinish);
            m_TextureNmae = null;
        }
        SetIcon(m_DefaultTexture);
    }

    // 显示奖品信息 itemInfo:道具信息 count:道具个数 validTime:有效期（-1永久，0 道具默认期限，n n天）
    public void OnShow(CItemInfo itemInfo, int count, int validTime)
    {
        // A null itemInfo only logs an error and leaves the previous name, icon and text in place.
        if (itemInfo != null)
        {
            m_TextureNmae = itemInfo.m_strIcon;
            m_Namelbl.text = itemInfo.m_strName;
            // The icon arrives later through LoadIconFinish; the name, badge and text are set at
            // once.
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
            RefreshClothEffect(itemInfo);

            // Expandable items show the count with a unit tip, numerical items show "x5" for 5,
            // and all other items show a time span from GetTimeStr.
            if (itemInfo.IsExpandable())
            {
                SetText(count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit"));
            }
            else if (itemInfo.IsNumerical())
            {
                SetText("x" + count);
            }
            else
            {
                string strTime = GetTimeStr(validTime, itemInfo);
                SetText(strTime);
            }
        }
        else
        {
            Debug.LogError("itemInfo is null used in RankingRewardElement!");
        }
    }

    /// <summary>
    /// A validTime of 0 is replaced by the item's m_nMatune before GameTime is built. When Day is
    /// above zero, days and hours are shown and minutes are dropped: 2 days, 5 hours, 30 minutes
    /// gives the day and hour text only. Otherwise hours and minutes are shown. -1 gives the
    /// forever text; other negative values, or all-zero parts, give an empty string.
    /// </summary>
    private string GetTimeStr(int validTime, CItemInfo itemInfo)
    {
        string strTime = string.Empty;
        if (validTime >= 0)
        {
            switch (validTime)
            {
                case 0:
                    validTime = itemInfo.m_nMatune;
                    break;
            }
            GameTime time = new GameTime(validTime);

            if (time.Day > 0)
            {
                strTime += time.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                if (time.Hour > 0)
                {
                    strTime += time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");

                }
            }
            else
            {
                if (time.Hour > 0)
                {
                    strTime += time.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");

                }
                if (time.Minute > 0)
                {
                    strTime += time.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");

                }
            }
        }
        else if (validTime == -1)
        {
            strTime = SystemTips.GetTipsContent("ItemBag_Forever");
        }
        return strTime;
    }
}
