/*
 * RankObject shows a rank badge. Online ranks 0 to 3 use a sprite, larger ranks use text on a
 * background that widens past three digits, and offline fans are shown as "***".
 * StarShowSignUI_FunsItem fills one fan row with name, praise and flower counts, the gold master
 * mark, the offline tip, the rank and a photo loaded by a coroutine. The row at index 0 checks
 * itself and asks the fans panel to show that fan. OnHideItem, which also runs from OnDisable,
 * stops the photo load, releases the photo and forgets the fan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Tips;

[System.Serializable]
public class RankObject
{
    [SerializeField]
    private UISprite mBackgroundSprite;
    [SerializeField]
    private UISprite mRankSprite;
    [SerializeField]
    private UILabel mRankLabel;
    [SerializeField]
    private GameObject mRankTxtObj;

    /// <summary>
    /// Background width used for ranks of up to three digits.
    /// </summary>
    [SerializeField]
    private float mBaseLength = 54f;

    public void InitData(uint rank, bool isOnline)
    {
        // Nothing changes unless both the rank sprite and the text node are assigned.
        if (mRankSprite && mRankTxtObj)
        {
            if (isOnline)
            {
                // Since rank is unsigned, this covers 0 through 3, and the sprite name becomes
                // "mxxc_" plus the rank.
                if (rank <= 3)
                {
                    IsRankSpriteVisible = true;
                    mRankSprite.spriteName = "mxxc_" + rank;
                    Vector3 texScale = GlobalFunc.SpriteScale(mRankSprite.atlas, mRankSprite.spriteName);
                    mRankSprite.transform.localScale = texScale;
                }
                else
                {
                    IsRankSpriteVisible = false;

                    // Example: rank 1234 has four digits, so the width becomes 54 plus half the
                    // font size, which is 64 for a size-20 font; rank 999 keeps a width of 54.
                    int rankLen = rank.ToString().Length;
                    Vector3 scale = mBackgroundSprite.transform.localScale;
                    if (rankLen > 3)
                    {
                        scale.x = mBaseLength + mRankLabel.font.size / 2f;
                        mBackgroundSprite.transform.localScale = scale;
                    }
                    else
                    {
                        scale.x = mBaseLength;
                        mBackgroundSprite.transform.localScale = scale;
                    }
                    mRankLabel.text = rank.ToString();
                }
            }
            else
            {
                // Offline fans hide their rank, and the background width is left as it was.
                IsRankSpriteVisible = false;
                mRankLabel.text = "***";
            }
        }
    }

    /// <summary>
    /// The sprite and the text node are always set to opposite visibility.
    /// </summary>
    private bool IsRankSpriteVisible
    {
        set
        {
            mRankSprite.gameObject.SetActive(value);
            mRankTxtObj.SetActive(!value);
        }
    }
}

public class StarShowSignUI_FunsItem : DragpanelItem
{
    [SerializeField]
    private Glob_UIPhoto mPhoto;

    [SerializeField]
    private UILabel mNameLabel;

    [SerializeField]
    private UILabel mPraiseLabel;

    [SerializeField]
    private UILabel mFlowerLabel;

    [SerializeField]
    private UISprite mGlodMasterSprite;

    [SerializeField]
    private RankObject mRankObj;

    [SerializeField]
    private UICheckboxExtern mCheckBoxExtern;

    [SerializeField]
    private UILabel mOffLineLabel;

    [SerializeField]
    private Transform mPraiseTrans;
    [SerializeField]
    private Vector3 mPraiseOnlinePos = Vector3.zero;
    [SerializeField]
    private Vector3 mPraiseOfflinePos = Vector3.zero;

    private StarShowSignUI_Funs mStarShowFanView;

    private StarShowFunOnlineInfo mFunOnlineInfo;

    /// <summary>
    /// The cast throws InvalidCastException if funinfo is not a StarShowFunOnlineInfo; index is the
    /// row's position on its page and rank is its 1-based overall position.
    /// </summary>
    public void FillData(StarShowSignUI_Funs starShowFanView, int index, int rank, object funinfo, Transform parent)
    {
        mStarShowFanView = starShowFanView;
        mFunOnlineInfo = (StarShowFunOnlineInfo)funinfo;

        mNameLabel.text = mFunOnlineInfo.m_strRoleName;
        mPraiseLabel.text = StarShowSignInfoData.ConvertIntToString(mFunOnlineInfo.m_nPraise);
        mFlowerLabel.text = StarShowSignInfoData.ConvertIntToString(mFunOnlineInfo.m_nFlower);

        mGlodMasterSprite.gameObject.SetActive(mFunOnlineInfo.IsSuper);

        HandleOfflineTips();

        HandleRank(rank);

        // Stopping first keeps a reused row from running two photo loads; because the coroutine is
        // started by name, renaming LoadPhoto breaks this without a compile error.
        StopCoroutine("LoadPhoto");
        StartCoroutine("LoadPhoto");
        if (mCheckBoxExtern != null)
        {
            mCheckBoxExtern.radioButtonRoot = parent;
        }
        // Only the first row of a page selects itself and shows its fan.
        ShowDefaultPlayer(index);
    }

    void OnDisable()
    {
        OnHideItem();
    }

    void ShowDefaultPlayer(int index)
    {
        if (index == 0)
        {
            if (mCheckBoxExtern != null)
            {
                mCheckBoxExtern.CheckedInstantly = true;
            }
            OnClickItemSelf(true);
        }
    }

    public override void OnHideItem()
    {
        StopCoroutine("LoadPhoto");
        if (mPhoto != null)
        {
            mPhoto.ReleasePhoto();
        }

        // Clearing the fan makes a later check event do nothing, because OnClickItemSelf tests for
        // null.
        mFunOnlineInfo = null;
    }

    private void HandleOfflineTips()
    {
        if (mFunOnlineInfo != null)
        {
            if (mFunOnlineInfo.IsOnline)
            {
                mOffLineLabel.gameObject.SetActive(false);
                // The praise block moves to a different position depending on whether the offline
                // tip is shown.
                mPraiseTrans.localPosition = mPraiseOnlinePos;
            }
            else
            {
                mOffLineLabel.gameObject.SetActive(true);
                mPraiseTrans.localPosition = mPraiseOfflinePos;
                mOffLineLabel.text = StarShowSignInfoData.GetOffLineStr(mFunOnlineInfo.m_nOfflineTime);
            }
        }
    }

    private void HandleRank(int rank)
    {
        if (mRankObj != null)
        {
            mRankObj.InitData((uint)rank, mFunOnlineInfo.IsOnline);
        }
    }

    private IEnumerator LoadPhoto()
    {
        if (mPhoto != null && mFunOnlineInfo != null)
        {
            IEnumerator itor = mPhoto.LoadPhoto(mFunOnlineInfo.m_nRoleId, PrideLor.Client.Common.Sex_Type.Male, PrideLor.Client.Common.PhotoType.Small);

            // Advances the photo loader one step per frame; values it yields are discarded and
            // replaced with a one-frame wait.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Only a check event shows the fan; unchecking does nothing.
    /// </summary>
    private void OnClickItemSelf(bool isCheck)
    {
        if (isCheck && mFunOnlineInfo != null)
        {
            mStarShowFanView.ShowPlayer(mFunOnlineInfo);
        }
    }
}
