/*
 * Displays one player in the party member grid: name, sex icon, a title derived from charm level,
 * and a photo loaded by coroutine. The grid calls InitItem or RefreshItem to fill the row,
 * SetOverlappedItemCtrl to hand over the party panel, and DestroyItem to release the title and
 * stop the photo load. Clicking the row asks that panel to open the player options popup next to
 * the row.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network.LWStar;

public class UILWStar_PartyPlayerItem : OverlappedItemBase
{
    #region 变量
    [SerializeField] private Glob_UIPhoto mPlayerPhoto;
    [SerializeField] private UISprite mSpriteSex;
    [SerializeField] private UILabel mLabelPlayerName;
    #endregion



    #region 组件
    
    /// <summary>
    /// Set by the grid through SetOverlappedItemCtrl. Clicks do nothing until it is set.
    /// </summary>
    ILWStarPartyShow mControl;
    private CoroutineHelper CoroutineLoadPhoto
    {
        get
        {
            if (mCoroutineLoadPhoto == null)
            {
                mCoroutineLoadPhoto = new CoroutineHelper(this, LoadPhoto);
            }
            return mCoroutineLoadPhoto;
        }
    }
    private CoroutineHelper mCoroutineLoadPhoto;
    #endregion
    
    #region 属性
    private LWStarPlayerEntity mPlayerInfo;
    #endregion
    [SerializeField]
    private HornUIParam mTitleShow;
    [SerializeField]
    private float mTitleScale = 1f;

    #region 初始化方法
    /// <summary>
    /// Null data keeps the previously stored player, and the row is redrawn with it.
    /// </summary>
    public override void InitItem(object data)
    {
        if (data != null)
        {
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
    #endregion

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // A controller that is not an ILWStarPartyShow makes this cast throw an
        // InvalidCastException.
        mControl = (ILWStarPartyShow)ctrl;
    }
    #region 拉去数据
    private void FillData()
    {
        if (mPlayerInfo != null)
        {
            UIUtils.LabelShow(mLabelPlayerName, mPlayerInfo.RoleName);
            // Any sex value other than male uses the female sprite.
            UIUtils.SpriteShow(mSpriteSex, mPlayerInfo.Sex == (byte) Sex_Type.Male ? "t_nan" : "t_nv");
            if(mTitleShow != null)
            {
                CTitleInfo info = null;
                // The title here comes from the player's charm level through the LWStar data
                // table, not from a stored title ID. A missing title releases the widget so a
                // reused row shows none.
                info = StaticData.TitleDataMgr.GetTitleInfoByID(StaticData.LWStarDataMgr.GetTitleIDByCharmLv(mPlayerInfo.CharmLv));
                if (info != null)
                {
                    mTitleShow.ShowTitle(info.m_UIIconName, info.m_TitleEffectWidth, mTitleScale);
                    
                }
                else
                {
                    mTitleShow.Release();
                }
                
            }
            
            #region 加载玩家头像
            CoroutineLoadPhoto.StartCoroutine(true);
            #endregion
        }
    }

    /// <summary>
    /// Steps the photo loader one frame at a time. Without a photo widget it still yields once, so
    /// the coroutine always takes at least a frame.
    /// </summary>
    IEnumerator LoadPhoto()
    {
        if (mPlayerPhoto != null)
        {
            var itor = mPlayerPhoto.LoadPhoto(mPlayerInfo.RoleID, (Sex_Type)mPlayerInfo.Sex, PhotoType.Small);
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
    #endregion
    #region 事件处理
    private void OnClick()
    {
        if (mControl != null)
        {
            // Passes this row's transform so the popup can be placed beside it.
            mControl.OpenPopupUI(mPlayerInfo.RoleID, mPlayerInfo.RoleName, mPlayerInfo.Sex, transform);
        }
    }
    #endregion
}
