/*
 * Runs the LWStar title-cloth panel: it lists the exchangeable clothes of one suit, dresses a
 * preview character in them, and handles daily medal claims and cloth exchanges over the network.
 * InitUI shows the owned medal count and the player's title, then requests the exchange data. The
 * reply stores discount data, resets the suit index to 1 and calls UpdateClothView.
 * UpdateClothView fills the grid from mExchangeExternList and starts the CreatePlayer coroutine,
 * which reads that same list, so the list must be set before the coroutine runs. SendExchangeReq
 * stores the pending item and cell, and OnExchangeRes later reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Title;

public class UILWStar_TitleCloth : UIBaseBehavior
{
    #region Inspector
    [SerializeField]
    private UILabel mLabelUITitle;
    [SerializeField]
    private UILabel mLabelCanHave;
    [SerializeField]
    private UILabel mLabelOwnMedalCount;
    [SerializeField]
    private UISimpleGrid mGrid;
    [SerializeField]
    private GameObject mItemPrefab;
    [SerializeField]
    private GameObject mPreBtn;
    [SerializeField]
    private GameObject mNextBtn;
    [SerializeField]
    private Vector3 mShiftOffset = Vector3.zero;
    [SerializeField]
    private List<string> mBoyAniList;
    [SerializeField]
    private List<string> mGirlAniLIst;
    [SerializeField]
    private UIImageButton mRewardBtn;
    [SerializeField]
    private GameObject mRedPoint;
    [SerializeField]
    private float mRewardBtnOffset = 36.0f;
    [SerializeField]
    private UIPlayerShow mPlayerShow;
    [SerializeField]
    private GameObject mPlayerLoading;
    [SerializeField]
    private UIDraggablePanel mDragPanel;
    [SerializeField]
    private HornUIParam mMyTitleShow;
    [SerializeField]
    private Transform mTL;
    [SerializeField]
    private FullScreen_FullShowPlayer mFullShow;
    #endregion Inspector


    #region Properties

    public int ExtraMedal
    {
        get;
        private set;
    }

    public int Discount
    {
        get;
        set;
    }

    public float DiscountSurplusTime
    {
        get;
        private set;
    }

    public List<uint> DiscountCloths
    {
        get;
        private set;
    }

    /// <summary>
    /// Built lazily and bound to CreatePlayer; HideUI nulls the backing field, so the next access
    /// after reopening builds a fresh helper.
    /// </summary>
    private CoroutineHelper CreatePlayerCoroutine
    {
        get
        {
            if (mCreatePlayerCoroutine == null)
            {
                mCreatePlayerCoroutine = new CoroutineHelper(
                this,
                new CallbackReturn<IEnumerator>(CreatePlayer));
            }

            return mCreatePlayerCoroutine;
        }
    }

    #endregion Properties


    #region Public Function

    public override void InitUI(object initData)
    {
        base.InitUI(initData);
        // Cleared so that the next CreatePlayer run takes the full build path instead of reverting
        // an existing preview.
        mIsPlayerCreated = false;
        UIUtils.LabelShow(mLabelOwnMedalCount, "LWStar_TitleCloth_OwnMedal",
            LWStarData.ExchangeNeedItem.m_strName,
            CommonLogic.GetAllItemTotalCount(LWStarData.ExchangeNeedItem.m_nType));
        ShowTitle();
        LWStarMsgSender.SendGetExchangeClothReq();
    }

    public override void HideUI()
    {
        // Stops the dressing coroutine before the player is destroyed, so it cannot keep loading
        // parts onto a player that DestroyPlayer has just released.
        CreatePlayerCoroutine.StopCoroutine();
        mCreatePlayerCoroutine = null;
        DestroyPlayer();
        UIUtils.SetActive(mPlayerLoading, false);
        mExchangeExternList = null;
        mIsPlayerCreated = false;
        if (null != mMyTitleShow)
        {
            mMyTitleShow.Release();
        }
        // Drops the pose animations that CreatePlayer loads only when AnimationLoader reports them
        // missing, so the next opening loads them again.
        AnimationLoader.ClearHandbookPoseAnimation();
        base.HideUI();
    }

    public int GetDiscountPrice(uint itemID, int oriPrice)
    {
        if (null != DiscountCloths &&
            DiscountCloths.Contains(itemID))
        {
            // Discount is a percentage and the multiplication happens before the integer division:
            // Discount 80 with price 250 gives 20000 / 100 = 200, and 75 with price 3 gives 225 /
            // 100 = 2, truncated. Items not in DiscountCloths, or a null list, keep their original
            // price.
            return Discount * oriPrice / 100;
        }

        return oriPrice;
    }

    #endregion


    #region MonoBehaviour

    protected void Start()
    {
        // Each server reply for this panel is routed to its handler here, once per component start
        // rather than on every InitUI.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetExchangeClothRes,
            OnGetExchangeClothRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetMedalRes,
            OnGetMedalRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_NoticeCanGetMedal,
            OnGetNoticMedalRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_ExchangeRes,
            OnExchangeRes);

    }

    /// <summary>
    /// 发送兑换服装的消息
    /// </summary>
    /// <param name="itemReward">兑换的物品</param>
    /// <param name="index">兑换的极品对应的platformindex</param>
    /// <param name="titleClothItem">点击的特卖服装格子</param>
    public void SendExchangeReq(CItemReward itemReward, ushort index, UILWStar_TitleClothItem titleClothItem)
    {
        // Only the most recent request is kept; OnExchangeRes uses these two fields to mark the
        // item exchanged and refresh that grid cell.
        mExchangeItem = itemReward;
        mTitleClothItem = titleClothItem;
        LWStarMsgSender.SendExchangeReq(index);
    }
    #endregion Public Function


    #region Private Function

    private void UpdateClothView()
    {
        if (null == mCachedItem)
        {
            mCachedItem = new DragpanelItemCache<UILWStar_TitleClothItem>(mItemPrefab,
                mGrid, mShiftOffset, mDragPanel);
        }

        // The cache is reused across suit changes; resetting it first frees every cell so the loop
        // below can occupy one cell per entry from index 0.
        mCachedItem.ResetCache();
        // Entries are looked up by the 1-based suit index and the main player's sex, so boys and
        // girls get different cloth lists for the same suit.
        mExchangeExternList =
            LWStarDataMgr.GetExchangeExtern(mCurSuitIndex,
                (byte)CommonLogic.GetMainPlayerSexType());
        if (null != mExchangeExternList)
        {
            //设置套装标题 按照排好的顺序，已领取的道具放在最后
            UILWStar_TitleClothItem titleClothItem = null;
            for (int i = 0; i < mExchangeExternList.Count; ++i)
            {
                // A null cell is skipped, which leaves that entry without a grid cell while the
                // preview still dresses it.
                titleClothItem = mCachedItem.OccupyItem();
                if (null != titleClothItem)
                {
                    titleClothItem.Init(i, mExchangeExternList[i], this , mDragPanel, mTL);
                }
            }

            if (0 < mExchangeExternList.Count)
            {
                // The suit title comes from the first entry, so an empty list keeps whatever title
                // was shown before.
                UIUtils.LabelShow(mLabelUITitle, mExchangeExternList[0].SuitName);
            }

            // Suits are numbered 1 to ExchangeSuitCount: with 3 suits, index 1 shows only the next
            // button, 2 shows both and 3 shows only the previous one.
            UIUtils.SetActive(mPreBtn,
                (1 < mCurSuitIndex));
            UIUtils.SetActive(mNextBtn,
                (mCurSuitIndex < LWStarDataMgr.ExchangeSuitCount()));

            if (null != mDragPanel)
            {
                mDragPanel.ResetPosition();
            }
            // The preview is rebuilt or re-dressed for every suit change, after the list above has
            // been assigned.
            CreatePlayerCoroutine.StartCoroutine(true);
        }
    }

    private void ShowTitle()
    {
        if (null != mMyTitleShow)
        {
            uint titleID = LWStarDataMgr.GetTitleIDByCharmLv(LWStarData.CharmLevel);
            CTitleInfo titleInfo = TitleDataMgr.GetTitleInfoByID(titleID);
            if (null != titleInfo)
            {
                // The title is centred horizontally by placing its parent at half the widget
                // width; with no title info for the charm level the title display is released
                // instead.
                mMyTitleShow.ShowTitle(titleInfo.m_UIIconName, titleInfo.m_TitleEffectWidth , 1.0f);
                Vector3 pos = mMyTitleShow.TitleParentCachedPos;
                pos.x = mMyTitleShow.Width / 2f;
                mMyTitleShow.UpdateTitleParentPos(pos);
            }
            else
            {
                mMyTitleShow.Release();
            }
        }
    }

    private void OnClickPreBtn()
    {
        // The index changes even when the suit is missing; the view is refreshed only when
        // LWStarDataMgr knows the new index.
        mCurSuitIndex--;
        if (LWStarDataMgr.ContainsSuit(mCurSuitIndex))
        {
            UpdateClothView();
        }
    }

    private void OnClickNextBtn()
    {
        mCurSuitIndex++;
        if (LWStarDataMgr.ContainsSuit(mCurSuitIndex))
        {
            UpdateClothView();
        }
    }

    private void OnClickRewardBtn()
    {
        // The button state is not changed here; OnGetMedalRes updates it when the server answers.
        LWStarMsgSender.SendGetMedalReq();
    }

    private void OnClickFullBtn()
    {
        if (null != mShowPlayer)
        {
            // The scene camera stays hidden while the full-screen view is open; OnFullShowBack
            // turns it back on.
            UIUtils.SetActive(CommonLogicData.CurrentSceneCamera, false);

            PlayMakerFSM[] fSMs = mShowPlayer.GetComponentsInChildren<PlayMakerFSM>();

            List<PlayMakerFSM> showTime = new List<PlayMakerFSM>();

            // The FSMs found under the preview player are passed with the "_ShowTime" argument,
            // and the resulting list feeds the full-screen view's show-time area.
            GlobalFunc.CollectPlayMaker(fSMs, showTime, "_ShowTime");

            // The preview's UI camera is destroyed before the player is handed to the full-screen
            // view; OnFullShowBack recreates it.
            mShowPlayer.DestroyUIRoleCamera();

            AllPlayBase player = new AllPlayBase(mShowPlayer,null);
            mFullShow.ShowPlayer(player, OnFullShowBack, PlayerStyleType.Interaction, (byte)PlayerActType.Play_Interaction_Act_Cosplay5);
            mFullShow.InitShowTimeArea(showTime);
        }
    }

    private void OnFullShowBack()
    {
        if (null != mShowPlayer)
        {
            if (null != mPlayerShow)
            {
                // Re-attaches the player to the UI preview, which recreates its UI role camera, so
                // the camera and its culling mask are read again below.
                mPlayerShow.CreateUIPlayer(mShowPlayer,
                    new CameraLevel(CameraLevel.UIPlayer));
            }

            if (null != mShowPlayer.UIRoleCamera)
            {
                mShowPlayerCamera = mShowPlayer.UIRoleCamera.GetComponent<Camera>();
                if (null != mShowPlayerCamera)
                {
                    mCameraCullMask = mShowPlayerCamera.cullingMask;
                }
            }

            // Only one SetAni coroutine runs at a time; an earlier one still loading is stopped
            // before a new one starts.
            if (null != mSetAniCoroutine)
            {
                this.StopCoroutine(mSetAniCoroutine);
            }

            mSetAniCoroutine = this.StartCoroutine(SetAni(
                delegate()
                {
                    // The callback clears the handle first, so the check above does not stop a
                    // coroutine that has already finished.
                    mSetAniCoroutine = null;
                    PlayAni(mShowPlayer);
                }));

            UIUtils.SetActive(CommonLogicData.CurrentSceneCamera, true);
        }
    }

    #endregion Private Function


    #region NetMsgProcessor

    private void OnGetExchangeClothRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_GetExchangeClothRes msgBase = msg as GameMsg_S2C_LWStar_GetExchangeClothRes;
        if (null != msgBase)
        {
            ExtraMedal = msgBase.m_nExtraMedal;
            Discount = msgBase.m_nDiscount;
            // Stored on the realtimeSinceStartup clock: a remaining time of 60 received at 1000
            // seconds gives 1060, the moment the discount runs out.
            DiscountSurplusTime = msgBase.m_nSurplusTime + Time.realtimeSinceStartup;
            DiscountCloths = msgBase.m_listDiscountCloths;
            // Each exchange-data reply restarts the view at the first suit.
            mCurSuitIndex = 1;
            //几个没有任何关系的显示
            UpdateClothView();
            UIUtils.SetButtonEnable(mRewardBtn, !LWStarData.IsGainMedal);
            UIUtils.SetActive(mRedPoint, !LWStarData.IsGainMedal);

            // With bonus medals the label shows the two values as text, for example "10+5";
            // without them only the daily amount is shown.
            if (0 < ExtraMedal)
            {
                UIUtils.LabelShow(mLabelCanHave, "LWStar_TitleCloth_DailyGetMedal",
                    LWStarDataMgr.GetDailyMedalByCharmLv(LWStarData.CharmLevel) + "+" + ExtraMedal,
                    LWStarData.ExchangeNeedItem.m_strName);
            }
            else
            {
                UIUtils.LabelShow(mLabelCanHave, "LWStar_TitleCloth_DailyGetMedal",
                    LWStarDataMgr.GetDailyMedalByCharmLv(LWStarData.CharmLevel),
                    LWStarData.ExchangeNeedItem.m_strName);
            }
            if (null != mLabelCanHave)
            {
                // Puts the reward button just right of the label's end: label x plus its scaled
                // width plus mRewardBtnOffset. A label at x -100 with width 5 scaled by 20 gives
                // -100 + 100 + 36 = 36.
                Vector3 rewardBtnPos = mRewardBtn.transform.localPosition;
                rewardBtnPos.x = mLabelCanHave.cachedTransform.localPosition.x;
                rewardBtnPos.x += Vector3.Scale(mLabelCanHave.relativeSize,
                    mLabelCanHave.cachedTransform.localScale).x + mRewardBtnOffset;
                if (null != mRewardBtn)
                {
                    mRewardBtn.transform.localPosition = rewardBtnPos;
                }
            }
        }
    }

    private void OnGetMedalRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_GetMedalRes msgBase = msg as GameMsg_S2C_LWStar_GetMedalRes;

        if (null != msgBase)
        {
            string toastText = "";
            if (EGainMedalRes.Success == msgBase.Error)
            {
                UIUtils.SetButtonEnable(mRewardBtn, !LWStarData.IsGainMedal);
                UIUtils.SetActive(mRedPoint, !LWStarData.IsGainMedal);
                // The tip key is built from the raw error code, and on success the text receives
                // the summed amount, daily plus bonus, for example 15 for 10 + 5.
                toastText = SystemTips.GetTipsContent("LWStar_GainMedalRes_" + msgBase.m_nError,
                    LWStarData.ExchangeNeedItem.m_strName,
                    LWStarDataMgr.GetDailyMedalByCharmLv(LWStarData.CharmLevel) + ExtraMedal);
                UIUtils.LabelShow(mLabelOwnMedalCount, "LWStar_TitleCloth_OwnMedal",
                    LWStarData.ExchangeNeedItem.m_strName,
                    CommonLogic.GetAllItemTotalCount(LWStarData.ExchangeNeedItem.m_nType));
            }
            else
            {
                // On failure only the error-code key is used, with no arguments.
                toastText = SystemTips.GetTipsContent("LWStar_GainMedalRes_" + msgBase.m_nError);
            }
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(toastText);
        }
    }

    private void OnGetNoticMedalRes(GameMsgBase msg)
    {
        // The message content is not read; the button and red point follow LWStarData.IsGainMedal
        // alone.
        UIUtils.SetButtonEnable(mRewardBtn, !LWStarData.IsGainMedal);
        UIUtils.SetActive(mRedPoint, !LWStarData.IsGainMedal);
    }

    private void OnExchangeRes(GameMsgBase msg)
    {
        GameMsg_S2C_LWStar_ExchangeRes msgBase = msg as GameMsg_S2C_LWStar_ExchangeRes;

        if (null != msgBase)
        {
            if (EExchangeRes.Success == msgBase.Error)
            {
                //刷新已领取信息
                if (null != mExchangeItem)
                {
                    // Only rewards whose Matune is -1 are recorded as exchanged and refresh their
                    // cell; other rewards only update the medal count and show the toast.
                    if (-1 == mExchangeItem.Matune) //物品
                    {
                        LWStarData.AddExchanged(mExchangeItem.ItemId);

                        mTitleClothItem.Refresh();
                    }
                }
                else
                {
                    Debug.LogError("Lwstar exchangeItem is null");
                }

                UIUtils.LabelShow(mLabelOwnMedalCount, "LWStar_TitleCloth_OwnMedal",
                LWStarData.ExchangeNeedItem.m_strName,
                CommonLogic.GetAllItemTotalCount(LWStarData.ExchangeNeedItem.m_nType));
            }

            // The toast appears for success and failure alike, with the text chosen by the error
            // code.
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LWStar_ExchangeMsgRes_" + msgBase.m_nError,
                LWStarData.ExchangeNeedItem.m_strName));
        }
    }
    #endregion NetMsgProcessor


    #region Other

    private IEnumerator CreatePlayer()
    {
        // The loading indicator stays on until the last cloth is loaded and the animation has
        // started, at the end of this coroutine.
        UIUtils.SetActive(mPlayerLoading, true);

        BriefAttr attr = new BriefAttr();

        attr.m_strRoleName = "LWStar_ShowTitle";
        attr.m_bIsBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;

        IEnumerator itor = null;

        // An existing preview is reverted to its bare body and effects only when mIsPlayerCreated
        // is set; otherwise any old player is destroyed and a new one is built.
        if ( null != mShowPlayer && mIsPlayerCreated)
        {
            // Culling mask 1 hides the preview while it is being dressed; the mask saved in
            // mCameraCullMask is restored once all cloths are loaded.
            mShowPlayerCamera.cullingMask = 1;
            itor = mShowPlayer.RevertBodyAsync(false);
            // Nested iterators are advanced by hand, yielding one frame per step, so each async
            // load finishes before the next one starts.
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = mShowPlayer.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = mShowPlayer.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            DestroyPlayer();
            mShowPlayer = PlayerManager.CreateLogic(attr, true, null , null , false);
            itor = mShowPlayer.CreatePhysics();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The UI camera is created only when the new player has none, and its original culling
            // mask is saved before being replaced with 1.
            if (null == mShowPlayer.UIRoleCamera)
            {
                if (null != mPlayerShow)
                {
                    mPlayerShow.CreateUIPlayer(mShowPlayer,
                    new CameraLevel(CameraLevel.UIPlayer));
                }

                if (null != mShowPlayer.UIRoleCamera)
                {
                    mShowPlayerCamera = mShowPlayer.UIRoleCamera.GetComponent<Camera>();
                    if (null != mShowPlayerCamera)
                    {
                        mCameraCullMask = mShowPlayerCamera.cullingMask;
                        mShowPlayerCamera.cullingMask = 1;
                    }
                }
            }
            itor = SetAni(null);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The handbook pose animations are loaded once and kept until HideUI clears them.
            if (!AnimationLoader.HandbookAniExist)
            {
                bool isBoy = CommonLogic.GetMainPlayerSexType() == Sex_Type.Male;
                itor = AnimationLoader.LoadHandbookPoseAnimation(isBoy);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        
        CItemInfo itemInfo = null;
        ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Begin;

        // Every entry of the current suit is put on the player in list order; entries whose item
        // ID is unknown are skipped.
        for (int i = 0; i < mExchangeExternList.Count; ++i)
        {
            itemInfo = ItemDataMgr.GetByID(mExchangeExternList[i].ExchangeItemID);
            if (null != itemInfo)
            {
                clothType = (ItemCloth_Type)itemInfo.GetClothPos();
                // The body part is loaded from the item's atlas name with ".clh" appended, and its
                // cloth effect is loaded only after that part is in place.
                itor = mShowPlayer.LoadBodyPartAsync(itemInfo.m_nType, clothType,
                itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = mShowPlayer.LoadClothEffect(itemInfo.m_nClothEffect, clothType,
                    itemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        PlayAni(mShowPlayer);
        mShowPlayerCamera.cullingMask = mCameraCullMask;
        UIUtils.SetActive(mPlayerLoading, false);
    }

    private void PlayAni(PlayerBase player)
    {
        if (null != player.RoleStyle)
        {
            PlayerInteractionStyle play = player.RoleStyle as PlayerInteractionStyle;
            if (null != play)
            {
                // Picks the animation list by the main player's sex; Random.Range with int
                // arguments excludes the maximum, so the index stays within 0 to Count - 1. A null
                // or empty list plays nothing.
                List<string> aniList = (CommonLogic.GetMainPlayerSexType() == Sex_Type.Male)
                ? mBoyAniList : mGirlAniLIst;
                if (null != aniList && 0 < aniList.Count)
                {
                    play.PlaySingleAnimation(aniList[UnityEngine.Random.Range(0, aniList.Count)]);
                }
            }
        }
    }

    private IEnumerator SetAni(Callback finished)
    {
        if (null != mShowPlayer)
        {
            // The style is switched to Interaction before RoleStyle is cast, so the cast below can
            // find PlayerInteractionStyle.
            mShowPlayer.CurrentStyle = PlayerStyleType.Interaction;
            PlayerInteractionStyle style = mShowPlayer.RoleStyle as PlayerInteractionStyle;
            if (null != style)
            {
                List<string> aniList = (CommonLogic.GetMainPlayerSexType() == Sex_Type.Male)
                ? mBoyAniList : mGirlAniLIst;

                if(null != aniList)
                {
                    // All animations of the sex-specific list are loaded with WrapMode.Once so
                    // PlayAni can later pick any of them.
                    IEnumerator itor = style.LoadAnimations(aniList, WrapMode.Once, false, null);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
        else
        {
            // Without a player it still waits one frame, so callers always resume a frame later.
            yield return null;
        }
        if (null != finished)
        {
            // The callback runs whether or not anything was loaded.
            finished.Invoke();
        }

    }

    private void DestroyPlayer()
    {
        if (null != mShowPlayer)
        {
            PlayerBase player = mShowPlayer;
            // The field is cleared before destruction, so code reading mShowPlayer afterwards
            // never sees the destroyed player.
            mShowPlayer = null;
            player.DestroyPlayerImmediate();
        }
    }

    #endregion Other

    #region private data

    private CoroutineHelper mCreatePlayerCoroutine = null;
    private DragpanelItemCache<UILWStar_TitleClothItem> mCachedItem = null;
    private PlayerBase mShowPlayer = null;
    /// <summary>
    /// 1-based suit index; it is reset to 1 by each exchange-data reply and changed by the previous
    /// and next buttons.
    /// </summary>
    private short mCurSuitIndex = 0;
    private List<CExchangeExtern> mExchangeExternList = null;
    private CItemReward mExchangeItem = null;
    private UILWStar_TitleClothItem mTitleClothItem = null;
    private Camera mShowPlayerCamera = null;
    /// <summary>
    /// The preview camera's original culling mask, restored after dressing; CreatePlayer and
    /// OnFullShowBack set it.
    /// </summary>
    private int mCameraCullMask = 0;
    /// <summary>
    /// Chooses between reverting and rebuilding the preview in CreatePlayer; InitUI and HideUI
    /// reset it to false.
    /// </summary>
    private bool mIsPlayerCreated = false;
    private Coroutine mSetAniCoroutine = null;

    #endregion
}
