/*
 * Shows one idol entry on a list page. FillData writes the score, name and fan count, puts the
 * item in its cell's radio group and loads the avatar in a coroutine that is restarted on every
 * fill. On a fresh fill, the first item of a page is checked and previewed, but not on a refresh.
 * Hiding or disabling the item stops the load, releases the photo and drops the info.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;

public class StarShowSignUI_SuperStarItem : DragpanelItem
{
    [SerializeField]
    private UILabel mScoreLabel = null;
    [SerializeField]
    private UILabel mFunCountLabel = null;
    [SerializeField]
    private UILabel mNameLabel = null;
    [SerializeField]
    private Glob_UIPhoto mPhoto = null;
    [SerializeField]
    private UICheckboxExtern mCheckBoxSelect = null;

    private StarShowSignUI_SuperStar mSuperStarUIView = null;
    private StarShowIdolOnlineInfo mSuperInfo = null;

    public void FillData(StarShowSignUI_SuperStar starUIView
                         , int index
                         , System.Object info
                         , Transform parent
                         , bool isRefresh)
    {
        mSuperStarUIView = starUIView;
        mSuperInfo = (StarShowIdolOnlineInfo)info;

        // The score text comes from StarShowSignInfoData.ConvertIntToString.
        mScoreLabel.text = StarShowSignInfoData.ConvertIntToString(mSuperInfo.m_nScore);

        mNameLabel.text = mSuperInfo.m_strRoleName;
        mFunCountLabel.text = mSuperInfo.m_nFunsCount.ToString();

        if (mCheckBoxSelect != null)
        {
            // Every item of a cell shares the cell's transform as its radio root.
            mCheckBoxSelect.radioButtonRoot = parent;
        }

        //头像加载
        StopCoroutine("LoadPhoto");
        // Started by its string name, so StopCoroutine with the same name can cancel a load still
        // running from the previous fill.
        StartCoroutine("LoadPhoto");

        if (!isRefresh)
        {
            ShowDefaultPlayer(index);
        }
    }

    IEnumerator LoadPhoto()
    {
        IEnumerator itor = null;
        if (mPhoto != null && mSuperInfo != null)
        {
            itor = mPhoto.LoadPhoto(mSuperInfo.m_nRoleId, Sex_Type.None, PhotoType.Big);
            while (itor.MoveNext())
                yield return null;
        }
    }

    /// <summary>
    /// index is the item's position within its page, so the first item of every page is selected on
    /// a fresh fill.
    /// </summary>
    void ShowDefaultPlayer(int index)
    {
        if (index == 0)
        {
            if (mCheckBoxSelect != null)
            {
                mCheckBoxSelect.CheckedInstantly = true;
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

        mSuperInfo = null;
    }

    /// <summary>
    /// Only online idols are previewed; checking an offline one has no effect.
    /// </summary>
    void OnClickItemSelf(bool isCheck)
    {
        if (isCheck && mSuperInfo.IsOnline)
        {
            mSuperStarUIView.ShowPlayer(mSuperInfo);
        }
    }

    /// <summary>
    /// Disabling the object runs the same cleanup as hiding the item.
    /// </summary>
    void OnDisable()
    {
        OnHideItem();
    }
}
