/*
 * Shows the detail page for one handbook entry: a preview avatar wearing the entry's item and its
 * recommended outfit group, plus the item's name, source, ownership time and collect, like and
 * dislike counts. OnShow releases any earlier avatar, fills the labels, builds a new avatar and
 * runs the PrepareAll coroutine. Refresh keeps the avatar and runs RefreshAll, which unloads the
 * slots the new outfit no longer uses and then dresses it again. Both paths send a personal-info
 * request, and its reply sets the three option buttons. The stored linked-list node drives the
 * previous and next buttons, and m_InCollecting gates collect requests until the server answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Network.Item;
using UnityEngine;
using PrideLor.Client.Network.Chat;

public partial class HandbookUI_DetailCtrl : NetMonoBehaviour
{
    /// <summary>
    /// Values are cast to byte and sent as the option type in RequestSetOption; with default
    /// numbering Begin is 0, so Like goes out as 1, Dislike as 2 and Collect as 3.
    /// </summary>
    private enum OptionType : byte
    {
        Begin,

        Like,
        Dislike,
        Collect,

        End
    }

    private const string TagSlite = "/";

    /// <summary>
    /// Name of the ring effect loaded by LoadWeddingRing; _Release gives it back to EffectLoader
    /// when it is not empty and then resets it.
    /// </summary>
    private string mRingEffectName = string.Empty;


    [SerializeField]
    private Camera mMainCamera;
    [SerializeField]
    private PlayerScrutinizeControl mPlayerControl;
    /// <summary>
    /// Together with mPlayerBR and mMainCamera, this position is passed to CreateUIRoleCamera to
    /// set up the avatar's UI camera.
    /// </summary>
    [SerializeField]
    private Transform mPlayerTL;
    [SerializeField]
    private Transform mPlayerBR;
    [SerializeField]
    private UILabel mLabelName;
    [SerializeField]
    private UILabel mLabelGetWay;
    [SerializeField]
    private UILabel mLabelTime;
    [SerializeField]
    private HandbookUI_RecommendedList mRecommendedList;
    /// <summary>
    /// The three count labels are filled by InitLabel through AmoutToString.
    /// </summary>
    [SerializeField]
    private UILabel mLabelCollectAmount;
    [SerializeField]
    private UILabel mLabelLikeAmount;
    [SerializeField]
    private UILabel mLabelDislikeAmount;
    /// <summary>
    /// Sprite picked from the item's cloth attribute id in _InitUI; it is left unchanged when the
    /// item has no cloth attribute.
    /// </summary>
    [SerializeField]
    private UISprite m_picAtt;

    /// <summary>
    /// Each button's State is read by the click handlers and set from the server reply in
    /// OnGetClohtPersonInfo.
    /// </summary>
    [SerializeField]
    private HandbookDetailOptionBtn mBtnCollect;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnLike;
    [SerializeField]
    private HandbookDetailOptionBtn mBtnDislike;

    [SerializeField]
    private HandbookUI_Ctrl mHandbookUICtrl;
    [SerializeField]
    private UILabel mLabelHelp;
    /// <summary>
    /// Full-screen viewer that OnClickFull hands the avatar to; OnFullShowBack puts the avatar back
    /// in the page view.
    /// </summary>
    [SerializeField]
    private FullScreen_FullShowPlayer m_FullShow;

    /// <summary>
    /// _InitUI hides both navigation buttons, and SetBtnState shows them again only after loading
    /// ends, so navigation is not offered while the avatar is still loading.
    /// </summary>
    [SerializeField]
    private GameObject m_BtnPrecious;
    [SerializeField]
    private GameObject m_BtnNext;
    [SerializeField]
    private GameObject m_PlayerLoding;

    /// <summary>
    /// Write-only; it just toggles the loading indicator object.
    /// </summary>
    private bool LoadingPlayer
    {
        set
        {
            m_PlayerLoding.SetActive(value);
        }
    }
    /// <summary>
    /// Entry shown now; set by _InitUI and read by loading, labels and requests.
    /// </summary>
    private CHandbookInfo mHandbookInfo = null;

    /// <summary>
    /// Preview avatar; created in _Init, destroyed in _Release, and kept across Refresh.
    /// </summary>
    private PlayerBase mPlayer = null;
    /// <summary>
    /// Wrapper around mPlayer that is handed to mPlayerControl and to the full-screen viewer.
    /// </summary>
    private AllPlayBase m_AllplayerBase = null;

    /// <summary>
    /// Sex used to build the avatar and to load the pose animation; InitRoleSex sets it.
    /// </summary>
    private bool mIsBoy;

    private GameObject mRingObj = null;

    /// <summary>
    /// Becomes true when PrepareAll finishes; OnClickFull does nothing until then.
    /// </summary>
    private bool mPrepareEnd = false;

    /// <summary>
    /// Current position in the entry list; its Previous and Next links drive navigation.
    /// </summary>
    private LinkedListNode<CHandbookInfo> m_LinkedListNode = null;

    /// <summary>
    /// Set while a collect request awaits its reply; it blocks further collect clicks and lets
    /// OnGetCollectRes act.
    /// </summary>
    private bool m_InCollecting = false;

    private PlayerHandbookStyle m_HandbookStyle = null;

    #region 初始化


    /// <summary>
    /// 初始化到指定物品
    /// </summary>
    /// <param name="node"></param>
    public void OnShow(LinkedListNode<CHandbookInfo> node)
    {
        gameObject.SetActive(true);
        LoadingPlayer = false;
        if (node != null)
        {
            // The old avatar, ring and pose are released before _Init builds new ones.
            _Release();
            _Init(node.Value);
            // This request reads mHandbookInfo, so it has to come after _Init has set it.
            RequstClothPersonalInfo();
            m_LinkedListNode = node;
        }
        else
        {
            Debug.LogError("HandbookUI_DetailCtrl show data is null!");
        }
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
        _Release();
    }

    protected override void OnEnable()
    {
        // Registered on enable and removed on disable, so the handler only runs while the page is
        // active.
        Messenger<object>.AddListener("DOWNROLERES_END", OnDownLoadClothEnd);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Messenger<object>.RemoveListener("DOWNROLERES_END", OnDownLoadClothEnd);
        base.OnDisable();
    }

    private void OnDownLoadClothEnd(object arg1)
    {
        // When a role-resource download ends while the full-screen viewer is open, the avatar is
        // handed to the viewer again through OnClickFull.
        if (m_FullShow != null && m_FullShow.gameObject.activeSelf)
        {
            OnClickFull();
        }
    }

    private void _Release()
    {
        // The loading coroutines are stopped first so they do not keep working on the avatar
        // destroyed below.
        StopCoroutine("PrepareAll");
        StopCoroutine("RefreshAll");

        if (mRingObj != null)
        {
            UnityEngine.Object.Destroy(mRingObj);
        }
        mRingObj = null;

        RelesePartEffect();

        if (mPlayer != null)
        {
            // Frees the model position reserved by CreateNewPlayer.
            ObjectPositionData.UnRegistModelPosition(mPlayer.cachedTransform.position);
            PlayerBase player = mPlayer;
            mPlayer = null;
            player.DestroyPlayerImmediate();
        }

        if (m_AllplayerBase != null)
        {
            m_AllplayerBase = null;
        }

        // Only an effect that LoadWeddingRing actually named is released.
        if (mRingEffectName != string.Empty)
        {
            EffectLoader.ReleaseEffect(mRingEffectName, null);
        }
        mRingEffectName = string.Empty;

        if (AnimationLoader.HandbookAniExist)
        {
            AnimationLoader.ClearHandbookPoseAnimation();
            m_HandbookStyle = null;
        }
    }

    /// <summary>
    /// Order matters: _InitUI sets mHandbookInfo, InitRoleSex reads it to pick mIsBoy,
    /// CreateNewPlayer reads mIsBoy, and PrepareAll needs the avatar.
    /// </summary>
    private void _Init(CHandbookInfo handbookInfo)
    {
        _InitUI(handbookInfo);

        InitRoleSex();

        mPlayer = CreateNewPlayer();
        m_AllplayerBase = new AllPlayBase(mPlayer, null);
        // StopCoroutine with a name only stops coroutines started by that name, which is why
        // StartCoroutine is called by name here too.
        StopCoroutine("PrepareAll");
        StartCoroutine("PrepareAll");
    }

    private void _InitUI(CHandbookInfo handbookInfo)
    {
        // On null the method returns early, so mHandbookInfo and all labels keep the previous
        // entry's values.
        if (handbookInfo == null)
        {
            Debug.Log("Init Detail Control Error: handbookInfo is null");
            return;
        }

        m_BtnPrecious.SetActive(false);
        m_BtnNext.SetActive(false);
        mHandbookInfo = handbookInfo;

        InitLabel();

        // Name and attribute sprite are set only when the item id resolves; otherwise those labels
        // keep their old text.
        CItemInfo itemInfo = ItemDataMgr.GetByID(handbookInfo.mItemType);
        if (itemInfo != null)
        {
            mLabelName.text = itemInfo.m_strName;
            ClothAttributeInfo clothAtt = itemInfo.m_ClothAttr;
            if (clothAtt != null)
            {
                m_picAtt.spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(clothAtt.m_nAttrID);
            }
        }
        mLabelGetWay.text = handbookInfo.mStrGetWay;
        mLabelTime.text = GetTime(handbookInfo);

        // All three buttons start off until the reply to RequstClothPersonalInfo sets their real
        // states.
        mBtnCollect.SetOptionState(false);
        mBtnLike.SetOptionState(false);
        mBtnDislike.SetOptionState(false);

        // Clearing the flag means a collect reply for the previous entry that arrives late is
        // ignored by OnGetCollectRes.
        m_InCollecting = false;
    }

    /// <summary>
    /// Each inner loader is stepped by hand with MoveNext, yielding one frame per step, so physics,
    /// cloth, pose and jewelry load strictly one after another.
    /// </summary>
    IEnumerator PrepareAll()
    {
        mPrepareEnd = false;
        LoadingPlayer = true;
        if (mHandbookInfo != null)
        {
            if (mPlayer != null && mPlayer.RoleAttr != null)
            {
                // The recommended list follows the avatar's sex, matching the group that
                // GetListCloth later loads.
                if (mPlayer.RoleAttr.IsBoy)
                {
                    InitRecommendCloth(mHandbookInfo.mMaleRecommendedGroups);
                }
                else
                {
                    InitRecommendCloth(mHandbookInfo.mFemaleRecommendedGroups);
                }
            }

            IEnumerator itor = null;
            CItemInfo itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);
            if (itemInfo != null)
            {
                // A wedding ring is shown as a scaled effect object on the avatar instead of
                // loading physics, clothes and a pose.
                if (itemInfo.IsWeddingRing())
                {
                    itor = LoadWeddingRing(mHandbookInfo.mItemType);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    itor = mPlayer.CreatePhysics(false, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    itor = LoadCloth();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    itor = AnimationLoader.LoadHandbookPoseAnimation(mIsBoy);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                // The camera and the control target are set up after either branch has finished
                // loading.
                mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
                mPlayerControl.TargetPlayer = m_AllplayerBase;

                // The style must be Handbook before LoadShiningJewelry, which casts RoleStyle to
                // PlayerHandbookStyle.
                mPlayer.CurrentStyle = PlayerStyleType.Handbook;
                if (itemInfo != null)
                {
                    itor = LoadShiningJewelry(itemInfo.m_nType);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
        // Reached also when the entry or item is missing, so the loading indicator is always
        // cleared and the buttons updated.
        mPrepareEnd = true;
        LoadingPlayer = false;
        SetBtnState();
    }
    #endregion

    #region 刷新界面

    /// <summary>
    /// Unlike OnShow, InitRoleSex is not run again, so mIsBoy and the avatar keep the sex chosen
    /// when the page was shown.
    /// </summary>
    public void Refresh(LinkedListNode<CHandbookInfo> node)
    {
        if (node != null)
        {
            // Kept before _InitUI overwrites mHandbookInfo, because RefreshAll compares the old
            // outfit with the new one.
            CHandbookInfo beforeHandbookInfo = mHandbookInfo;
            _InitUI(node.Value);
            RequstClothPersonalInfo();
            m_LinkedListNode = node;
            StopCoroutine("RefreshAll");
            StartCoroutine("RefreshAll", beforeHandbookInfo);
        }
        else
        {
            Debug.LogError("HandbookUI_DetailCtrl show data is null!");
        }
    }


    /// <summary>
    /// For each slot only the old item filled, the slot is reset to its default. The new outfit
    /// and pose are then loaded.
    /// </summary>
    IEnumerator RefreshAll(object o)
    {
        // If there was no previous entry, GetListCloth returns an empty list and nothing gets
        // unloaded.
        CHandbookInfo preHandbookInfo = o as CHandbookInfo;
        // Example: the old outfit uses slots A and B and the new one uses A and C, so only B is
        // unloaded here; A is simply loaded over by LoadCloth.
        List<ItemCloth_Type> diffClothType = GetDiffCloth(preHandbookInfo, mHandbookInfo);
        for (int i = 0; i < diffClothType.Count; i++)
        {
            ItemCloth_Type type = diffClothType[i];
            // A slot is unloaded only while the old entry's item id still resolves.
            CItemInfo preItemInfo = ItemDataMgr.GetByID(preHandbookInfo.mItemType);
            if (preItemInfo != null)
            {
                IEnumerator releseItor = mPlayer.UnloadBodyPartAsync(type);
                while (releseItor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        IEnumerator itor = LoadCloth();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The pose is reloaded with the unchanged mIsBoy.
        itor = AnimationLoader.LoadHandbookPoseAnimation(mIsBoy);
        while (itor.MoveNext())
        {
            yield return null;
        }
        SetBtnState();
    }

    /// <summary>
    /// Returns the slots of the old outfit that the new one does not use, in the old list's order;
    /// a slot listed twice in the old outfit is returned twice.
    /// </summary>
    List<ItemCloth_Type> GetDiffCloth(CHandbookInfo preHandbookInfo, CHandbookInfo curHandbookInfo)
    {
        List<ItemCloth_Type> diffClothType = new List<ItemCloth_Type>();
        List<ItemCloth_Type> tempPreClothType1List = GetClothTypeList(GetListCloth(preHandbookInfo));
        List<ItemCloth_Type> tempPreClothType2List = GetClothTypeList(GetListCloth(curHandbookInfo));
        for (int i = 0; i < tempPreClothType1List.Count; i++)
        {
            if (!tempPreClothType2List.Contains(tempPreClothType1List[i]))
            {
                diffClothType.Add(tempPreClothType1List[i]);
            }
        }
        return diffClothType;
    }

    /// <summary>
    /// Ids that ItemDataMgr does not know are skipped, so the result can be shorter than the input.
    /// </summary>
    List<ItemCloth_Type> GetClothTypeList(List<uint> listCloth)
    {
        List<ItemCloth_Type> clothTypeList = new List<ItemCloth_Type>();
        CItemInfo itemInfo = null;
        for (int i = 0; i < listCloth.Count; i++)
        {
            itemInfo = ItemDataMgr.GetByID(listCloth[i]);
            if (itemInfo != null)
            {
                clothTypeList.Add((ItemCloth_Type)itemInfo.GetClothPos());
            }
        }
        return clothTypeList;
    }

    /// <summary>
    /// Dresses the avatar in the item plus the recommended group for the avatar's sex.
    /// </summary>
    IEnumerator LoadCloth()
    {
        // Pieces load one after another, the item first and then the recommended group; ids that
        // do not resolve are skipped.
        List<uint> clothList = GetListCloth(mHandbookInfo);

        for (int i = 0; i < clothList.Count; i++)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(clothList[i]);
            if (itemInfo != null)
            {
                // The cloth file name is the item's atlas name with ".clh" added.
                string clothName = itemInfo.m_strAtlas + ".clh";
                ItemCloth_Type type = (ItemCloth_Type)itemInfo.GetClothPos();

                IEnumerator itor = mPlayer.LoadBodyPartAsync(itemInfo.m_nType, type, clothName, itemInfo.ExcludeItems);
                while (itor.MoveNext()) { yield return null; }
            }
        }
    }

    IEnumerator LoadWeddingRing(uint itemType)
    {
        CWeddingRingEffectInfo effectInfo = EffectInfoMgr.GetWeddingRingEffectInfoByItemId(itemType);
        if (effectInfo != null)
        {
            // The name is stored before loading so _Release can free the effect even if loading is
            // stopped midway.
            mRingEffectName = effectInfo.m_RingEffectName;

            IEnumerator itor = EffectLoader.LoadEffectSync(mRingEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject effectAsset = EffectLoader.GetEffectSource(mRingEffectName);
            if (effectAsset != null)
            {
                mRingObj = (GameObject)UnityEngine.Object.Instantiate(effectAsset);
                mRingObj.transform.parent = mPlayer.cachedTransform;
                // The ring is parented to the avatar and placed 0.87 units above its origin.
                mRingObj.transform.localPosition = new Vector3(0, 0.87f, 0);

                float modelWidth = CommonFunc.GetMeshFilterWidth(mRingObj.GetComponent<MeshFilter>());
                // Scales the ring to a width of 0.4: a mesh 0.8 wide gets scale 0.5.
                float scale = 0.4f / modelWidth;
                mRingObj.transform.localScale = Vector3.one * scale;

                CommonFunc.SetLayer(mRingObj, GameLayer.Player_UI, true, GameLayer.NONE);
            }
        }
    }

    private void LoadShiningJewelryByHandInfo(CHandbookInfo handBookInfo)
    {
        // Any jewelry load still running is stopped before a new one starts.
        StopCoroutine("LoadShiningJewelry");
        if (handBookInfo != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(handBookInfo.mItemType);
            if (itemInfo != null)
            {
                // The item's m_nType is passed as the itemID argument of LoadShiningJewelry.
                StartCoroutine("LoadShiningJewelry", itemInfo.m_nType);
            }
        }
    }

    IEnumerator LoadShiningJewelry(uint itemID)
    {
        string actionName = ShiningJewelryDataMgr.GetShiningJewelryName(itemID);
        if (mPlayer != null &&
            mPlayer.RoleStyle != null)
        {
            // This cast needs CurrentStyle set to Handbook first, as PrepareAll and OnFullShowBack
            // do.
            PlayerHandbookStyle style = (PlayerHandbookStyle)mPlayer.RoleStyle;
            IEnumerator itor = style.PrepareShiningAnimation(actionName, WrapMode.Once, PlayerActionLayer.layer_player_idle_add);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    #endregion

    #region 辅助函数

    private void InitRecommendCloth(List<uint> itemList)
    {
        mRecommendedList.Init(itemList);
    }

    /// <summary>
    /// Starts from the main player's sex and switches it only when the item requires the other sex;
    /// for example, a male main player viewing a female-only item gets a female avatar.
    /// </summary>
    private void InitRoleSex()
    {
        mIsBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        if (mHandbookInfo != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);
            if (itemInfo != null)
            {
                if (mIsBoy)
                {
                    if (itemInfo.m_SexNeed == Sex_Type.Female)
                    {
                        mIsBoy = false;
                    }
                }
                else
                {
                    if (itemInfo.m_SexNeed == Sex_Type.Male)
                    {
                        mIsBoy = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds an avatar with an empty name and the sex in mIsBoy, and puts it at a reserved model
    /// position that _Release unregisters.
    /// </summary>
    private PlayerBase CreateNewPlayer()
    {
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = string.Empty;
        attr.m_bIsBoy = mIsBoy;
        PlayerBase player = PlayerManager.CreateLogic(attr, true, null, null);

        player.cachedTransform.position = ObjectPositionData.RegistModelPosition();

        return player;
    }

    /// <summary>
    /// The entry's own item comes first and the recommended group for the avatar's sex follows; a
    /// null entry gives an empty list and a missing avatar gives the item alone.
    /// </summary>
    private List<uint> GetListCloth(CHandbookInfo handbookInfo)
    {
        List<uint> clothList = new List<uint>();
        if (handbookInfo != null)
        {
            clothList.Add(handbookInfo.mItemType);

            if (mPlayer != null && mPlayer.RoleAttr != null)
            {
                if (mPlayer.RoleAttr.IsBoy)
                {
                    clothList.AddRange(handbookInfo.mMaleRecommendedGroups);
                }
                else
                {
                    clothList.AddRange(handbookInfo.mFemaleRecommendedGroups);
                }
            }
        }

        return clothList;
    }

    void OnClickCollect()
    {
        // Repeat clicks are ignored while a collect request is pending.
        if (m_InCollecting) return;
        m_InCollecting = true;

        // Uncollecting is applied locally at once: count minus one, button off, request sent and
        // flag cleared without waiting for the reply.
        if (mBtnCollect.State)
        {
            HandbookData.ChangeHandbookCollectAmount(mHandbookInfo.mItemType, -1);
            mBtnCollect.SetOptionState(false);
            RequestSetOption(false, OptionType.Collect);
            InitLabel();
            m_InCollecting = false;
        }
        else
        {
            // Collecting waits for OnGetCollectRes, which raises the count and turns the button on
            // when the server accepts.
            RequestSetOption(!mBtnCollect.State, OptionType.Collect);
        }
    }
    void OnClickLike()
    {
        // Applied at once without waiting for a reply: with the button off the count goes up by
        // one, the request sends true and the button turns on; with it on, the reverse happens.
        HandbookData.ChangeHandbookLikeAmount(mHandbookInfo.mItemType, (mBtnLike.State ? -1 : 1));
        RequestSetOption(!mBtnLike.State, OptionType.Like);
        mBtnLike.SetOptionState(!mBtnLike.State);
        InitLabel();
    }
    void OnClickDislike()
    {
        HandbookData.ChangeHandbookDislikeAmount(mHandbookInfo.mItemType, (mBtnDislike.State ? -1 : 1));
        RequestSetOption(!mBtnDislike.State, OptionType.Dislike);
        mBtnDislike.SetOptionState(!mBtnDislike.State);
        InitLabel();
    }
    void OnClickShare()
    {
        PhotoCaptureControl.AutoPhoto();
    }
    void OnClickHelp()
    {
        // The help text shown is taken from mLabelHelp.
        mHandbookUICtrl.ShowHelp(mLabelHelp.text);
    }
    void OnClickClose()
    {
        this.OnHide();
    }
    void OnClickFull()
    {
        // Ignored until PrepareAll has finished.
        if (mPrepareEnd && mPlayer != null)
        {
            PlayMakerFSM[] fmms = mPlayer.GetComponentsInChildren<PlayMakerFSM>();

            List<PlayMakerFSM> fsms = new List<PlayMakerFSM>();

            // PlayMakerFSM components on the avatar are filtered by "_ShowTime" into fsms, which
            // the viewer uses for its show-time area.
            GlobalFunc.CollectPlayMaker(fmms, fsms, "_ShowTime");

            // The page's UI camera is removed before the hand-over; OnFullShowBack creates it
            // again.
            mPlayer.DestroyUIRoleCamera();

            m_FullShow.ShowPlayer(m_AllplayerBase, OnFullShowBack, PlayerStyleType.None, (byte)FullScreen_FullShowPlayer.FullShowPlayerShowType.Player);
            m_FullShow.InitShowTimeArea(fsms);

            LoadShiningJewelryByHandInfo(mHandbookInfo);
        }
    }

    private void OnFullShowBack()
    {
        if (mPlayer != null)
        {
            // Restores the same camera, control target and style that PrepareAll set up, then
            // prepares the jewelry animation again.
            mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
            mPlayerControl.TargetPlayer = m_AllplayerBase;

            mPlayer.CurrentStyle = PlayerStyleType.Handbook;

            LoadShiningJewelryByHandInfo(mHandbookInfo);
        }
    }

    private void RequestSetOption(bool state, OptionType type)
    {
        // Nothing is sent when no entry is shown.
        if (mHandbookInfo != null)
        {
            GameMsg_C2S_RequestSetCostumeState msg = new GameMsg_C2S_RequestSetCostumeState();
            msg.mHandbookId = mHandbookInfo.mItemType;
            msg.mType = (byte)type;
            msg.mState = state;

            NetworkMgr.SendMsg(msg);
        }
    }

    void Start()
    {
        // Registered once in Start rather than in OnEnable, unlike the download listener.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCostumePersonalInfo, OnGetClohtPersonInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSetCostumeState, OnGetCollectRes);
    }

    void InitLabel()
    {
        if (mHandbookInfo != null)
        {
            // Counts come from HandbookData, which the click handlers and the collect reply change
            // locally.
            mLabelCollectAmount.text = AmoutToString(HandbookData.GetCollectmount(mHandbookInfo.mItemType));
            mLabelLikeAmount.text    = AmoutToString(HandbookData.GetLikeAmount(mHandbookInfo.mItemType));
            mLabelDislikeAmount.text = AmoutToString(HandbookData.GetDislikeAmount(mHandbookInfo.mItemType));
        }
    }

    private void RequstClothPersonalInfo()
    {
        if (mHandbookInfo != null)
        {
            // The reply is handled by OnGetClohtPersonInfo, which sets the three buttons.
            GameMsg_C2S_RequestCostumePersonalInfo msg = new GameMsg_C2S_RequestCostumePersonalInfo();
            msg.mHandbookId = mHandbookInfo.mItemType;

            NetworkMgr.SendMsg(msg);
        }
    }

    private void OnGetClohtPersonInfo(GameMsgBase msg)
    {
        // A message of any other type is ignored and the buttons keep their states.
        GameMsg_S2C_RequestCostumePersonalInfo recMsg = msg as GameMsg_S2C_RequestCostumePersonalInfo;

        if (recMsg != null)
        {
            mBtnCollect.SetOptionState(recMsg.mCollect);
            mBtnLike.SetOptionState(recMsg.mLike);
            mBtnDislike.SetOptionState(recMsg.mDislike);
        }
    }

    private void OnGetCollectRes(GameMsgBase msg)
    {
        // Replies are handled only while a collect request is pending.
        if (m_InCollecting == true)
        {
            GameMsg_S2C_RequestSetCostumeState recMsg = msg as GameMsg_S2C_RequestSetCostumeState;
            if (recMsg != null)
            {
                // Error code 1 counts as success: the count goes up by one and the button turns
                // on.
                if (recMsg.mErrorCode == 1)
                {
                    HandbookData.ChangeHandbookCollectAmount(mHandbookInfo.mItemType, 1);
                    mBtnCollect.SetOptionState(true);
                }
                else
                {
                    // Other codes show a tip whose key is "HandbookUI_CollectError" followed by
                    // the code, for example "HandbookUI_CollectError2" for code 2.
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("HandbookUI_CollectError" + recMsg.mErrorCode), null);
                }
                InitLabel();
            }
        }

        // The flag is cleared after any reply, including ones that were ignored.
        m_InCollecting = false;
    }

    /// <summary>
    /// Zero or negative gives "0", 100000000 gives "99999999+", and 42 gives "42".
    /// </summary>
    private string AmoutToString(int amount)
    {
        if (amount <= 0)
        {
            return "0";
        }
        else if (amount > 99999999)
        {
            return "99999999+";
        }
        else
        {
            return amount.ToString();
        }
    }

    void OnClickNext()
    {
        if (m_LinkedListNode != null)
        {
            // At the last entry Next is null and Refresh logs an error; SetBtnState normally hides
            // this button there.
            Refresh(m_LinkedListNode.Next);
        }
    }

    void OnClickPrevious()
    {
        if (m_LinkedListNode != null)
        {
            Refresh(m_LinkedListNode.Previous);
        }
    }

    /// <summary>
    /// Does nothing before a node is stored; otherwise each button is shown only if a neighbour
    /// exists on that side.
    /// </summary>
    void SetBtnState()
    {
        if (m_LinkedListNode != null)
        {
            m_BtnPrecious.SetActive((m_LinkedListNode.Previous != null));
            m_BtnNext.SetActive((m_LinkedListNode.Next != null));
        }
    }

    /// <summary>
    /// Not owned gives the not-owned text; stackable items give count plus unit; equipment gives
    /// forever for a remaining time of -1 or zero, whole days for one day or more, hours for more
    /// than one hour, and the soon-expired text otherwise, so exactly one hour left shows as soon
    /// expired. Owned items that are neither stackable nor equipment give an empty string.
    /// </summary>
    string GetTime(CHandbookInfo info)
    {
        string timeString = string.Empty;

        CItemBase itemBase = CommonLogicData.MainPlayer.RoleItem.GetItemByType(info.mItemType);

        if (itemBase == null)
        {
            timeString = SystemTips.GetTipsContent("HandbookUI_NoOwned");
        }
        else
        {
            if (itemBase.IsExpandable())
            {
                timeString = itemBase.Count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
            }
            else if (itemBase.IsEquip())
            {
                if (itemBase.m_nMatune == -1)
                {
                    timeString = SystemTips.GetTipsContent("ItemBag_Forever");
                }
                else if (itemBase.m_nMatune > 0)
                {
                    GameTime timeLeft = new GameTime(itemBase.m_nMatune);

                    if (timeLeft.Day > 0)
                    {
                        timeString = timeLeft.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                    }
                    else if (timeLeft.Hour > 1)
                    {
                        timeString = timeLeft.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                    }
                    else
                    {
                        timeString = SystemTips.GetTipsContent("HandbookUI_SoonExpired");
                    }
                }
                else
                {
                    timeString = SystemTips.GetTipsContent("ItemBag_Forever");
                }
            }
        }


        return timeString;
    }
    #endregion
}
