/*
 * One selectable opponent card in the picker's grid. InitItem and RefreshItem restart a coroutine
 * that fills the name, title and charm labels and loads the player's photo. DestroyItem and
 * OnDisable stop it and release the photo. The entry with m_nIndex 0 is selected by default, and
 * selection reports the role id to the picker through SelectChallengePlayer.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.LWStar;
using System.Collections;
using UnityEngine;

public class UILWStar_PromotionPlayerItem : OverlappedItemBase
{
    #region field
    [SerializeField]
    Glob_UIPhoto mPhoto;
    
    [SerializeField]
    UILabel mLblPlayerName;

    [SerializeField]
    UILabel mLblTitleName;

    [SerializeField]
    UILabel mLblCharmValue;

    [SerializeField]
    UICheckboxExtern mCheckBox;

    LWStarPlayerEntitySub mPlayerEntitySub = null;
    UILWStar_PromotionSelectMatchUI mSelectMatchUI = null;
    CoroutineHelper mFillDataCoroutine = null;

    #endregion field
    /// <summary>
    /// Created on first use, so Release works even when OnDisable runs before any init.
    /// </summary>
    private CoroutineHelper FillDataCoroutine
    {
        get
        {
            if (mFillDataCoroutine == null)
            {
                mFillDataCoroutine = new CoroutineHelper(this, FillData);
            }

            return mFillDataCoroutine;
        }
    }

    public override void InitItem(object data)
    {
        // Null data keeps the previous entity and only refills the card.
        if (data != null)
        {
            mPlayerEntitySub = (LWStarPlayerEntitySub)data;
        }

        FillDataCoroutine.StartCoroutine(true);
    }

    public override void RefreshItem()
    {
        FillDataCoroutine.StartCoroutine(true);
    }

    public override void DestroyItem()
    {
        Release();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        if (ctrl != null)
        {
            mSelectMatchUI = (UILWStar_PromotionSelectMatchUI)ctrl;
        }

        if (mCheckBox != null)
        {
            // Using the grid as the radio root groups all the cards' checkboxes together, so one
            // selection excludes the others.
            mCheckBox.radioButtonRoot = grid.transform;
        }
    }

    void OnDisable()
    {
        Release();
    }

    IEnumerator FillData()
    {
        if(mPhoto != null)
        {
            if(mPlayerEntitySub != null)
            {
                LWStarPlayerEntity playerEntity = mPlayerEntitySub.PlayerEntity;
                if(playerEntity != null)
                {                    
                    UIUtils.LabelShow(mLblPlayerName, playerEntity.RoleName);
                    UIUtils.LabelShow(mLblTitleName, StaticData.TitleDataMgr.GetTitleNameByTitleID(playerEntity.TitleId));
                    UIUtils.LabelShow(mLblCharmValue, mPlayerEntitySub.CharmValue.ToString());

                    // The first entry is selected by default. If its box is already checked, the
                    // selection is reported directly; otherwise the box is checked.
                    if (mPlayerEntitySub.m_nIndex == 0 && mCheckBox != null)
                    {
                        if (mCheckBox.isChecked)
                        {
                            OnCheckItem(true);
                        }
                        else
                        {
                            mCheckBox.CheckedInstantly = true;
                        }
                    }

                    // The photo loader is stepped one frame at a time inside this coroutine, so
                    // stopping the coroutine also stops the loading.
                    var itor = mPhoto.LoadPhoto(playerEntity.RoleID, (Sex_Type)playerEntity.Sex, PhotoType.Small);
                    while (itor.MoveNext()) yield return null;
                }
            }
        }
        else
        {
            yield return null;
        }
    }

    void Release()
    {
        FillDataCoroutine.StopCoroutine();

        if(mPhoto != null)
            mPhoto.ReleasePhoto();
        mPlayerEntitySub = null;
    }

    void OnCheckItem(bool isCheck)
    {
        if (isCheck && mSelectMatchUI != null)
        {
            mSelectMatchUI.SelectChallengePlayer(mPlayerEntitySub.PlayerEntity.RoleID);
        }
    }
}
