/*
 * Shows one headcount-based reward entry in a recycled grid item. InitItem(object) stores the
 * PeapleCountReward and rebuilds the view. Entries whose required count is at most
 * LoveFundData.NextTarget show their labels, their received state and an asynchronously loaded MB
 * coin icon. Other entries are covered by a mask. OnHideItem calls ClearData, which releases the
 * loaded icon and drops the reward, so a reused item keeps nothing from its previous data.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.LoveFund;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LoveFund;
using UnityEngine;

public class CountRewardItem : OverlappedItemBase
{
    [SerializeField] private UILabel m_TargetCount;
    [SerializeField] private UITexture m_ItemIcon;
    [SerializeField] private UILabel m_Amount;
    [SerializeField] private GameObject m_MaskSprite;
    [SerializeField] private GameObject m_HasReceiveLogo;
    [SerializeField] private CreatePrefab m_EffectPrefab;
    [SerializeField] private GameObject m_Loading;
    [SerializeField] private Texture2D m_DefultTexture;
    [SerializeField] private GameObject m_NormalObj;

    /// <summary>
    /// Write-only: true creates the effect prefab and false releases it; there is no getter, so
    /// callers can only set the state, never read it back.
    /// </summary>
    private bool ShowParticleEffect
    {
        set
        {
            if (value)
                m_EffectPrefab.CreateItemPrefab();
            else
                m_EffectPrefab.ReleaseItem();
        }
    }

    private string m_IconName;
    private PeapleCountReward m_CurRewardInfo;

    public override void InitItem(object data)
    {
        // The `as` cast gives null for any other type, and the private InitItem then leaves every
        // widget as it was.
        m_CurRewardInfo = data as PeapleCountReward;
        InitItem();
    }

    public override void RefreshItem()
    {
        InitItem();
    }

    public override void DestroyItem()
    {
    }

    public override void OnHideItem()
    {
        ClearData();

        base.OnHideItem();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }

    private void InitItem()
    {
        if (m_CurRewardInfo != null)
        {
            // Example: with NextTarget 100, entries needing 50 or 100 get the normal view, while
            // one needing 150 is masked.
            if (m_CurRewardInfo.m_nNeedPeolpleCount <= LoveFundData.NextTarget)
            {
                UIUtils.SetActive(m_NormalObj, true);
                UIUtils.SetActive(m_MaskSprite, false);

                RefreshReceiveState(m_CurRewardInfo.m_FundState);

                UIUtils.LabelShow(m_Amount, "LoveLoveFund_RewardCountPoint", m_CurRewardInfo.m_BindMB.ToString());
                UIUtils.LabelShow(m_TargetCount, "LoveFund_Condition", m_CurRewardInfo.m_nNeedPeolpleCount);

                CItemInfo itemInfo = ItemDataMgr.GetByNumType(ItemNumerical_Type.MBCoin);

                if (itemInfo != null)
                {
                    EnableLoadingTexture(true);
                    // The icon always comes from the MB coin item, not from the reward, so every
                    // unlocked entry loads the same icon; the loading indicator stays on until
                    // LoadIconFinish runs.
                    IconLoader.LoadTextureAsync(itemInfo.m_strIcon,
                        new Callback<string>(LoadIconFinish));
                }
            }
            else
            {
                // The effect is turned off here so that a reused item that had it on does not keep
                // it while masked.
                ShowParticleEffect = false;

                UIUtils.SetActive(m_NormalObj, false);
                UIUtils.SetActive(m_MaskSprite, true);
            }
        }
    }

    private void EnableLoadingTexture(bool isActive)
    {
        UIUtils.SetActive(m_Loading, isActive);
    }

    private void LoadIconFinish(string str)
    {
        Texture iconTexture = IconLoader.GetTexture(str);
        // The name is stored even when no texture was found, so ClearData still releases it.
        m_IconName = str;

        if (iconTexture != null)
        {
            m_ItemIcon.mainTexture = iconTexture;

            // The icon is scaled to match the loaded texture; the default texture keeps whatever
            // scale the icon already has.
            m_ItemIcon.cachedTransform.localScale = iconTexture.GetTextureScale();
        }
        else
        {
            m_ItemIcon.mainTexture = m_DefultTexture;
        }

        EnableLoadingTexture(false);
    }

    private void RefreshReceiveState(FundReceiveState state)
    {
        // The effect is reset first, so only the CanReceive branch leaves it on. A state outside
        // the three listed leaves the received logo as it was.
        ShowParticleEffect = false;

        if (state == FundReceiveState.CanNotReceive)
        {
            UIUtils.SetActive(m_HasReceiveLogo, false);
        }
        else if (state == FundReceiveState.CanReceive)
        {
            UIUtils.SetActive(m_HasReceiveLogo, false);
            ShowParticleEffect = true;
        }
        else if (state == FundReceiveState.HasReceive)
        {
            UIUtils.SetActive(m_HasReceiveLogo, true);
        }
    }

    private void OnClickReceiveReward()
    {
        if (m_CurRewardInfo != null)
        {
            // A request is sent only while the stored state is CanReceive; in any other state a
            // click does nothing.
            if (m_CurRewardInfo.m_FundState == FundReceiveState.CanReceive)
            {
                LoveFundLogic.RequestReceiveReward(m_CurRewardInfo.m_nFundRewardIndex);
            }
        }
    }

    public void ClearData()
    {
        if (!string.IsNullOrEmpty(m_IconName))
        {
            // Releases by the stored name together with the same callback used when loading.
            IconLoader.ReleaseTexture(m_IconName, LoadIconFinish);

            // Clearing the name means a second ClearData call does not release again.
            m_IconName = null;
        }

        m_CurRewardInfo = null;
    }
}
