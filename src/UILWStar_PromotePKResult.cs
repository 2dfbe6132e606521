/*
 * Shows the final PK result for two players, each through a nested LWStarPromotePKResult that sets
 * score, win mark and head mask and then loads the photo through LWStarPhotoBase.Init. OnInitUI
 * steps the left panel and then the right one frame per yield, so the right photo only starts
 * loading once the left has finished. OnHideUI releases both photos.
 */
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.LWStar;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 情缘之舞PK结果界面
/// </summary>
public class UILWStar_PromotePKResult : MonoBehaviour
{
    [SerializeField]
    private LWStarPromotePKResult mLeftPKResult;

    [SerializeField]
    private LWStarPromotePKResult mRightPKResult;

    /// <summary>
    /// 初始化界面数据
    /// </summary>
    /// <param name="leftPlayer">左边玩家的数据</param>
    /// <param name="rightPlayer">右边玩家的数据</param>
    public IEnumerator OnInitUI(LWStarCommonDanceResult leftPlayer, LWStarCommonDanceResult rightPlayer)
    {
        // If either side is missing, neither side is filled.
        if (null != mLeftPKResult && null != mRightPKResult)
        {
            IEnumerator itor = mLeftPKResult.InitData(leftPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = mRightPKResult.InitData(rightPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    public void OnHideUI()
    {
        if (null != mLeftPKResult)
        {
            mLeftPKResult.Release();
        }

        if (null != mRightPKResult)
        {
            mRightPKResult.Release();
        }
    }

    /// <summary>
    /// 情花PK的PK结果展示
    /// </summary>
    [Serializable]
    private class LWStarPromotePKResult : LWStarPhotoBase
    {
        [SerializeField]
        private UINumLabel mCusLblScore;        // 玩家得分

        [SerializeField]
        private GameObject mGoWinSign;          // 胜利标示

        [SerializeField]
        private UISprite mHeadMask;

        public IEnumerator InitData(LWStarCommonDanceResult danceResult)
        {
            // The score is the first list entry parsed as an int; int.Parse throws on text that is
            // not a number.
            if (null != danceResult.m_listScore && danceResult.m_listScore.Count > 0
                && null != mCusLblScore)
            {
                mCusLblScore.SetNumValue(int.Parse(danceResult.m_listScore[0]));
            }

            UIUtils.SetActive(mGoWinSign, danceResult.m_IsWiner);

            if (null != mHeadMask)
            {
                // The head mask uses one sprite for the main player and another for everyone else.
                mHeadMask.spriteName = danceResult.m_nRoleId == CommonLogicData.MainPlayerID ? string.Intern("titai_self") : string.Intern("t_touxiang");
            }

            IEnumerator itor = Init(danceResult.m_nRoleId, danceResult.m_strRoleName, (Sex_Type)danceResult.m_nSex, danceResult.IsNpc, danceResult.m_strPhotoName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
