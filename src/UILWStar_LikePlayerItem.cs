/*
 * One row in the like panel's overlapped grid. It holds a LWStarPlayerEntity and the owning
 * UILWStar_LikeCtrl. FillData shows the name, the sex sprite, a title chosen from the player's
 * charm level and a button label keyed by the controller's privilege id, then starts a photo load.
 * Clicking the button asks the controller to use its privilege on this player. DestroyItem
 * releases the title display and stops the photo coroutine.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using System.Collections.Generic;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Title;

public class UILWStar_LikePlayerItem : OverlappedItemBase
{

    #region Filed

    [SerializeField]
    private Glob_UIPhoto mPlayerPhoto;

    [SerializeField]
    private UISprite mSpriteSex;

    [SerializeField]
    private UILabel mLabelPlayerName;

    /// <summary>
    /// 帮他拉票/热度按钮
    /// </summary>
    [SerializeField]
    private UIImageButton mImageBtn;


    /// <summary>
    /// 帮他拉票/热度按钮名字
    /// </summary>
    [SerializeField]
    private UILabel mLabelBtnName;

    [SerializeField]
    private float mTitleScale = 1f;
    #endregion

    #region Coroutine

    private CoroutineHelper CoroutineLoadPhoto
    {
        get
        {
            // Created lazily on first use, so DestroyItem can stop it even if no photo was ever
            // requested.
            mCoroutineLoadPhoto = mCoroutineLoadPhoto ?? new CoroutineHelper(this, LoadPhoto);
            return mCoroutineLoadPhoto;
        }
    }

    private CoroutineHelper mCoroutineLoadPhoto;

    [SerializeField]
    private HornUIParam mTitleShow;

    #endregion

    #region Property

    private UILWStar_LikeCtrl mLikePanelCtrl;

    private LWStarPlayerEntity mPlayerInfo;
    #endregion

    #region Public Method

    public override void InitItem(object data)
    {
        if (data != null)
        {
            // Null data keeps the previous player, and FillData then redraws that player.
            mPlayerInfo = (LWStarPlayerEntity)data;
        }
        FillData();
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        if (mTitleShow != null)
        {
            mTitleShow.Release();
        }
        CoroutineLoadPhoto.StopCoroutine();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // The controller arrives through this call, separately from InitItem; if it is not yet set
        // when FillData runs, the button label is left as it was.
        mLikePanelCtrl = (UILWStar_LikeCtrl)ctrl;
    }

    #endregion

    #region Private Method

    private void OnClickBtn()
    {
        if (mLikePanelCtrl != null && mPlayerInfo != null)
        {
            mLikePanelCtrl.UsePrivilege(mPlayerInfo.RoleID);
        }
    }

    private void FillData()
    {
        if (mPlayerInfo != null)
        {
            UIUtils.LabelShow(mLabelPlayerName, mPlayerInfo.RoleName);
            //设置按钮上的文字
            if (mLikePanelCtrl != null)
            {
                // The tip key ends with the privilege id; for example, id 2 gives
                // LWStar_LikePanel_BtnName_2.
                UIUtils.LabelShow(mLabelBtnName, SystemTips.GetTipsContent("LWStar_LikePanel_BtnName_" + mLikePanelCtrl.PrivilegeID));
            }
            // Any sex value other than Male gets the female sprite.
            UIUtils.SpriteShow(mSpriteSex, mPlayerInfo.Sex == (byte)Sex_Type.Male ? "t_nan" : "t_nv");

            if (mTitleShow != null)
            {
                // The charm level maps to a title id and then to title info; when no info is
                // found, the title display is hidden.
                CTitleInfo info = TitleDataMgr.GetTitleInfoByID(LWStarDataMgr.GetTitleIDByCharmLv(mPlayerInfo.CharmLv));
                if (info != null)
                {
                    mTitleShow.ShowTitle(info.m_UIIconName, info.m_TitleEffectWidth, mTitleScale);
                }
                else
                {
                    mTitleShow.Hide();
                }

            }

            // The photo coroutine is started on every fill, including fills from RefreshItem.
            CoroutineLoadPhoto.StartCoroutine(true);
        }
    }

    private IEnumerator LoadPhoto()
    {
        if (mPlayerPhoto != null)
        {
            // Advances the photo loader one step per frame, using the small photo type.
            IEnumerator itor = mPlayerPhoto.LoadPhoto(mPlayerInfo.RoleID, (Sex_Type)mPlayerInfo.Sex, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            // Without a photo widget, the coroutine still yields once before it ends.
            yield return null;
        }
    }
    #endregion
}
