/*
 * Displays one entry in a list of pushed features. Its icon is either an atlas sprite or a texture
 * loaded asynchronously, and it also shows a title, a synopsis, a recommend mark, a jump button
 * and a paged reward strip. InitItem turns the data's completion reward into a flat list: money
 * first, then bound money, then each reward item. It then calls RefreshItem, which hands that list
 * to the overlapped grid. m_CurTextureName records the texture currently requested, so that it can
 * be released before the next load and again in DestroyItem. ClearData resets the data in the
 * reward cells and drops this item's own data, and the next and previous buttons page through the
 * rewards.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MiShu;
using UnityEngine;

public class PushFuncItem : MiShuItemBase
{
    [SerializeField] private UITexture m_FuncIconTex;
    [SerializeField] private Texture m_DefaultTexture;
    [SerializeField] private GameObject m_LoadingTexture;
    [SerializeField] private UISprite m_FuncIconSprite;
    [SerializeField] private UILabel m_TitleLbl;
    [SerializeField] private UILabel m_Describe;
    [SerializeField] private GameObject m_Recommend;
    [SerializeField] private OverlappedGrid m_RewardOverlapped;
    [SerializeField] private UIImageButton m_JumpBtn;
    [SerializeField] private GameObject m_RewardTitle;
    private PushFunctionInfo m_PushFuncInfo;
    private List<RewardItemOrMoney> m_RewardItemList = null;
    /// <summary>
    /// A non-empty value means a texture request is still held and RealseTexture must free it.
    /// </summary>
    private string m_CurTextureName;
    /// <summary>
    /// Falls back to JumpType.None while no data has been assigned.
    /// </summary>
    protected override JumpType JumpTarget
    {
        get { return (m_PushFuncInfo != null) ? m_PushFuncInfo.m_JumpType : JumpType.None; }
    }

    public override void RefreshItem()
    {
        if (m_PushFuncInfo != null)
        {
            // Releases any previous texture request before a new one may start, so a late callback
            // for an old icon is paired with its release.
            RealseTexture();
            EnableLoadingTexture(false);
            // Icon type 0 uses the atlas sprite and 1 loads a texture. Any other value leaves both
            // icon objects as they were.
            if (m_PushFuncInfo.m_IconType == 0)//Image
            {
                m_FuncIconSprite.gameObject.SetActive(true);
                m_FuncIconTex.gameObject.SetActive(false);
                m_FuncIconSprite.spriteName = m_PushFuncInfo.m_strIconName;
                Vector3 sprScale = GlobalFunc.SpriteScale(m_FuncIconSprite.atlas, m_FuncIconSprite.spriteName);
                m_FuncIconSprite.transform.localScale = sprScale;
            }
            else if (m_PushFuncInfo.m_IconType == 1)//Texture
            {
                m_FuncIconSprite.gameObject.SetActive(false);
                // Both icons are hidden here; LoadIconFinish shows the texture once loading ends,
                // and the loading indicator covers the wait.
                m_FuncIconTex.gameObject.SetActive(false);
                m_CurTextureName = m_PushFuncInfo.m_strIconName;
                if (string.IsNullOrEmpty(m_CurTextureName))
                {
                    SetSmallTexture(m_DefaultTexture);
                    Debug.LogError("PushFuncItem.RefreshItem m_CurTextureName can not be null or empty");
                }
                else
                {
                    EnableLoadingTexture(true);
                    IconLoader.LoadTextureAsync(m_CurTextureName, LoadIconFinish);
                }
            }
            if (m_TitleLbl != null)
            {
                m_TitleLbl.text = m_PushFuncInfo.m_strName;
            }
            if (m_Describe != null)
            {
                m_Describe.text = m_PushFuncInfo.m_strSynopsis;
            }
            if (m_Recommend != null)
            {
                m_Recommend.SetActive(m_PushFuncInfo.m_IsRecommend);
            }
            if (m_JumpBtn != null)
            {
                // A jump type of None hides the button. Otherwise the button is shown, and it is
                // enabled only when QuestData.CanJump is true.
                if (m_PushFuncInfo.m_JumpType == JumpType.None)
                {
                    m_JumpBtn.gameObject.SetActive(false);
                }
                else if (!QuestData.CanJump)
                {
                    m_JumpBtn.gameObject.SetActive(true);
                    m_JumpBtn.isEnabled = false;
                }
                else
                {
                    m_JumpBtn.gameObject.SetActive(true);
                    m_JumpBtn.isEnabled = true;
                }
            }
            if (m_RewardTitle != null)
            {
                // Shown by default; RefreshRewardGrid hides it again when the reward list is
                // empty.
                m_RewardTitle.SetActive(true);
            }
            RefreshRewardGrid();
        }
    }

    public override void DestroyItem()
    {
        RealseTexture();
    }

    public override void InitItem(object data)
    {
        // data must be a non-null PushFunctionInfo, because its reward is read on the very next
        // line.
        m_PushFuncInfo = data as PushFunctionInfo;
        RewardItem reward = m_PushFuncInfo.m_completeReward;
        if (reward != null)
        {
            m_RewardItemList = new List<RewardItemOrMoney>();
            RewardItemOrMoney rm = null;
            // Each entry holds only one kind of reward. For example, money 100, bound money 0 and
            // two items give three entries: the money, then both items.
            if (reward.m_nMoney > 0)
            {
                rm = new RewardItemOrMoney();
                rm.m_nMoney = reward.m_nMoney;
                m_RewardItemList.Add(rm);
            }
            if (reward.m_nBindMoney > 0)
            {
                rm = new RewardItemOrMoney();
                rm.m_nBindMCoin = reward.m_nBindMoney;
                m_RewardItemList.Add(rm);
            }
            for (int i = 0; i < reward.m_ListRewardItems.Count; i++)
            {
                rm = new RewardItemOrMoney();
                rm.m_RewardItem = reward.m_ListRewardItems[i];
                m_RewardItemList.Add(rm);
            }
        }
        RefreshItem();
    }

    /// <summary>
    /// A key with no loaded texture falls back to m_DefaultTexture. Either way, the texture is then
    /// shown and the loading indicator is hidden.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture aTexture = IconLoader.GetTexture(strKey);
        if (aTexture != null)
        {
            SetSmallTexture(aTexture);
        }
        else
        {
            SetSmallTexture(m_DefaultTexture);
        }
        if (m_FuncIconTex != null)
        {
            m_FuncIconTex.gameObject.SetActive(true);
        }
        EnableLoadingTexture(false);
    }

    private void SetSmallTexture(Texture styleTexture)
    {
        if (m_FuncIconTex != null)
        {
            m_FuncIconTex.mainTexture = styleTexture;
            // The size of the icon follows the chosen texture, so the default and loaded icons can
            // differ in size.
            m_FuncIconTex.cachedTransform.localScale = CommonFunc.GetTextureScale(styleTexture);
        }
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }

    private void RealseTexture()
    {
        if (!string.IsNullOrEmpty(m_CurTextureName))
        {
            // Passes the same callback that was given to LoadTextureAsync. Clearing the name
            // afterwards makes a second call do nothing.
            IconLoader.ReleaseTexture(m_CurTextureName, LoadIconFinish);
            m_CurTextureName = null;
        }
    }

    /// <summary>
    /// Resets the reward cells before dropping the list they came from. The texture is not released
    /// here; DestroyItem does that.
    /// </summary>
    public void ClearData()
    {
        ClearRewardItems();
        m_PushFuncInfo = null;
        m_RewardItemList = null;
    }

    private void RefreshRewardGrid()
    {
        if (m_RewardOverlapped != null && m_RewardItemList != null)
        {
            if (m_RewardItemList.Count == 0 && m_RewardTitle != null)
            {
                m_RewardTitle.SetActive(false);
            }
            // Passes this item to the grid as its controller together with the flat reward list.
            m_RewardOverlapped.RefreshGrid(m_RewardItemList, this);
        }
    }

    private void ClearRewardItems()
    {
        PushFuncRewardItem mRewardItem = null;
        if (m_RewardOverlapped != null && m_RewardOverlapped.Unit != null && m_RewardOverlapped.Unit.ItemMgr != null)
        {
            // Walks every cached cell of the reward grid, whether or not it is visible, and clears
            // its reward data.
            DragpanelItemCache<OverlappedItemBase> items = m_RewardOverlapped.Unit.ItemMgr.ItemCache;
            if (items != null)
            {
                for (int i = 0; i < items.ItemList.Count; i++)
                {
                    mRewardItem = items.ItemList[i].GetComponent<PushFuncRewardItem>();
                    if (mRewardItem != null)
                    {
                        mRewardItem.ClearData();
                    }
                }
            }
        }
    }

    #region NGUIEVent

    /// <summary>
    /// The NGUI button handlers only page the reward strip; they do nothing when no grid is
    /// assigned.
    /// </summary>
    private void OnClickNext()
    {
        if (m_RewardOverlapped != null)
        {
            m_RewardOverlapped.ShowNext();
        }
    }

    private void OnClickPre()
    {
        if (m_RewardOverlapped != null)
        {
            m_RewardOverlapped.ShowPre();
        }
    }
    #endregion
}
