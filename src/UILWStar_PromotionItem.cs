/*
 * One row of the promotion list, reused through a drag-panel cache. Init fills the labels, starts
 * an async load of the NPC head texture, and decides whether the join button is enabled and the
 * effect is shown. OnHideItem releases that texture and clears the row's data. Clicking join
 * passes the promotion id to the callback given by the list controller.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.LWStar;

public class UILWStar_PromotionItem : DragpanelItem
{
    // fields
    [SerializeField]
    UILabel mLTabName;

    [SerializeField]
    UILabel mLTeacherName;

    [SerializeField]
    UILabel mLPromotionIntroduction;

    [SerializeField]
    UITexture mTeacherPicture;

    [SerializeField]
    Texture2D mDefaultPicture;

    [SerializeField]
    UIImageButton mJoinInBtn;

    [SerializeField]
    GameObject mJoinBtnEffect;

    [SerializeField]
    Transform mPromoteEnterGuideArrow;

    [SerializeField]
    Transform[] mPromoteEnterGuideTL_BR;

    public Transform EnterGuideArrow
    {
        get { return mPromoteEnterGuideArrow; }
    }

    public Transform[] EnterGuideTL_BR
    {
        get { return mPromoteEnterGuideTL_BR; }
    }
    // inherited methods
    public override void OnHideItem()
    {
        if (mPromotionItemInfo != null && mPromotionItemInfo.NPCData != null && !string.IsNullOrEmpty(mPromotionItemInfo.NPCData.NPCHead))
        {
            // The release uses the same texture name and callback as the load in Init, so each
            // load is paired with a release when the row is hidden.
            ExtraLoader.ReleaseExtraTexture(
                mPromotionItemInfo.NPCData.NPCHead,
                LoadIconFinish);
        }

        mPromotionItemInfo = null;
    }

    // interface methods
    public void Init(int index, CPromoteExamInfo promotionItemInfo, Callback<byte> joinBtnCallback)
    {
        mPromotionItemInfo = promotionItemInfo;
        mJoinBtnCallback = joinBtnCallback;
        if (mPromotionItemInfo != null)
        {
            UIUtils.LabelShow(mLTabName, promotionItemInfo.PromotionName);
            UIUtils.LabelShow(mLPromotionIntroduction, promotionItemInfo.Introdoction);

            if (mPromotionItemInfo.NPCData != null)
            {
                UIUtils.LabelShow(mLTeacherName, promotionItemInfo.NPCData.NpcName);

                if (!string.IsNullOrEmpty(promotionItemInfo.NPCData.NPCHead))
                {
                    ExtraLoader.LoadExtraTextureAsync(
                        promotionItemInfo.NPCData.NPCHead, LoadIconFinish);
                }
            }

            bool isJoinBtnActive = false;
            // A true result means no detail entry is above the current charm level, so the button
            // stays disabled, except on the first row while the guide is unfinished.
            if (IsFinishedPromoteID(ref mIsCanPromote))
            {
                isJoinBtnActive = false;
                if (index == 0 && LWStarData.CurrentGuideStep != ELWStarGuideStep.Max)
                {
                    isJoinBtnActive = true;
                }
            }
            else
            {
                // Otherwise the button is enabled when the way list holds the next charm level;
                // for example, at charm level 4 it must contain 5.
                isJoinBtnActive = mPromotionItemInfo.PromoteWayList.Contains(
                    (byte)(LWStarData.CharmLevel + 1));
            }

            UIUtils.SetButtonEnable(mJoinInBtn, isJoinBtnActive);
            // The effect shows when the charm value reaches the threshold of the next level found
            // by IsFinishedPromoteID.
            UIUtils.SetActive(mJoinBtnEffect, mIsCanPromote);
        }
    }

    void LoadIconFinish(string strIcon)
    {
        // Falls back to mDefaultPicture when the texture is not available.
        Texture tex = ExtraLoader.GetExtraTexture(strIcon);
        UIUtils.SetTextureMainTexture(
            mTeacherPicture,
            tex != null ? tex : mDefaultPicture);
    }

    void OnClickJoinBtn()
    {
        if (mPromotionItemInfo != null && mJoinBtnCallback != null)
        {
            mJoinBtnCallback(mPromotionItemInfo.PromotionID);
        }
    }

    /// <summary>
    /// Scans the details in order. The first entry at the next level returns false and sets
    /// isCanPromote by comparing charm value to that level's threshold. An entry above the current
    /// level returns false without touching isCanPromote. With no such entry, or with null data, it
    /// returns true. For example, at charm 3 with levels [2,3,5], level 5 returns false.
    /// </summary>
    bool IsFinishedPromoteID(ref bool isCanPromote)
    {
        bool retVal = true;

        if (mPromotionItemInfo != null && mPromotionItemInfo.PromotionDetailList != null)
        {
            for (int i = 0; i < mPromotionItemInfo.PromotionDetailList.Count; ++i)
            {
                if (mPromotionItemInfo.PromotionDetailList[i].CharmLevel == LWStarData.CharmLevel + 1)
                {
                    retVal = false;

                    isCanPromote = LWStarData.CharmValue >= 
                        StaticData.LWStarDataMgr.GetCharmValueByCharmLv(mPromotionItemInfo.PromotionDetailList[i].CharmLevel);
                    break;
                }
                else if (mPromotionItemInfo.PromotionDetailList[i].CharmLevel > LWStarData.CharmLevel)
                {
                    retVal = false;
                    break;
                }
            }
        }

        return retVal;
    }

    // fields
    CPromoteExamInfo mPromotionItemInfo;
    Callback<byte> mJoinBtnCallback;

    bool mIsCanPromote;
}
