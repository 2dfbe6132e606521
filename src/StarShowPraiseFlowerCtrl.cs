/*
 * Drives the support panel shown beside a role model, where the user sends praise or flowers to
 * that role and the model answers with an animation and an optional voice line. SetRoleID sets up
 * two PraiseInfo widgets, and both send user requests back to ShowSupportTips. That method opens a
 * confirmation box whose callback IsEnough checks resources and sends the request through
 * StarShowSignInfoData. The server's support response then picks a random clip from mAniNameDic,
 * which LoadAnimations fills, plays it with its voice and shows a result tip. SetShowPlayer must
 * run before LoadAnimations and any touch, because those steps dereference mPlayerModel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarShow;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Setting;
using System;
using PrideLor.Client.Logic;
using MediaPlayer = PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class StarShowPraiseFlowerCtrl : NetMonoBehaviour
{
    /// <summary>
    /// The praise and flower widgets share the PraiseInfo type; SetPrarseAndFlowerInfo gives them
    /// the Praise and Flower types, and each reports requests through ShowSupportTips.
    /// </summary>
    [SerializeField]
    private PraiseInfo mPraiseInfo = null;
    [SerializeField]
    private PraiseInfo mFlowerInfo = null;
    [SerializeField]
    private UICheckboxExtern mVoiceCheckBox = null;
    [SerializeField]
    private StarShowSignUpGuideMgr mStarShowSignUpGuideMgr = null;
    /// <summary>
    /// ShowBlocking turns this layer on while either widget shows its item list, and OnClickClose
    /// turns it off.
    /// </summary>
    [SerializeField]
    private GameObject mBlocking = null;

    /// <summary>
    /// The role that support requests target; only SetRoleID writes it, and only with a nonzero id.
    /// </summary>
    private uint mRoleID = 0;
    /// <summary>
    /// The pending request is kept here between ShowSupportTips and the confirm callback IsEnough,
    /// because CallBKNoData passes no arguments.
    /// </summary>
    private EStarShowSupportType mSupportType;
    private short mSupportCount = 0;
    private PlayerBase mPlayerModel = null;
    private CapsuleCollider mCapsuleCollider = null;
    /// <summary>
    /// HandleActionListData rebuilds this with the keys Praised, Flowers and Touch, and
    /// RandomAniName picks a clip from it.
    /// </summary>
    private Dictionary<EStarShowInteractionType, List<CStarShowActionInfo>> mAniNameDic = new Dictionary<EStarShowInteractionType, List<CStarShowActionInfo>>();
    /// <summary>
    /// Action records from the caller of LoadAnimations; GetActionByID searches them for voice
    /// data.
    /// </summary>
    private List<StarShowActionInfo> mActionInfoList = new List<StarShowActionInfo>();
    /// <summary>
    /// Names of the clips added to the model; ClearData releases them.
    /// </summary>
    private List<string> mClipNameList = null;
    /// <summary>
    /// A countdown that Update decrements; while it runs, touches on the model don't start a new
    /// animation.
    /// </summary>
    private bool mIsWaitingPlayAni = false;
    private float mWaitingforTime = 0f;
    /// <summary>
    /// Starts true, so support responses that this controller didn't request are ignored;
    /// SendSupportReq clears it and OnSupportRes sets it again after one response.
    /// </summary>
    private bool mHasShowTips = true;
    /// <summary>
    /// The voice line treated as playing; while it is non-null, PlayVoice has paused background
    /// media.
    /// </summary>
    private VoicePlayInfo mVoicePlayInfo = null;

    public StarShowSignUpGuideMgr StarShowSignUpGuideMgr
    {
        get { return mStarShowSignUpGuideMgr; }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The matching removal in OnDisable keeps a disabled panel from reacting to guide events.
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    protected override void OnDisable()
    {
        // Update doesn't run while the object is disabled, so without this reset an unfinished
        // countdown would still block touches after the panel is enabled again.
        mIsWaitingPlayAni = false;
        base.OnDisable();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    void Start()
    {
        // The checkbox is set without sending its message, so OnClickVoiceBtn doesn't run and show
        // a toast at startup.
        mVoiceCheckBox.CheckedWithoutSendMsg = PlayerSetting.StarShowVoiceSwitch;
        // The sync refresh handler only redraws the widgets, while the support response handler
        // drives the animation, the voice and the result tips.
        PCommonLogic.RegisterMessageCallback(OnPlayVoiceEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, OnSyncRefresh);//刷新信息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SupportRes, OnSupportRes);//应援
    }

    void Update()
    {
        if (mIsWaitingPlayAni)
        {
            // Subtracts frame time until the value reaches zero or below, then releases the touch
            // block.
            mWaitingforTime = mWaitingforTime - Time.deltaTime;
            if (mWaitingforTime <= 0)
            {
                mIsWaitingPlayAni = false;
            }
        }
    }

    public void IsShowThisObject(bool isShow)
    {
        // Hiding first closes any open item lists and the blocking layer, then hides the widgets
        // and the checkbox; each reference is checked for null.
        if (!isShow)
        {
            OnClickClose();
        }

        if (mPraiseInfo != null)
        {
            mPraiseInfo.gameObject.SetActive(isShow);
        }

        if (mFlowerInfo != null)
        {
            mFlowerInfo.gameObject.SetActive(isShow);
        }

        if (mVoiceCheckBox != null)
        {
            mVoiceCheckBox.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 给提示框附加摄像机
    /// </summary>
    /// <param name="ca"></param>
    public void AttachGuideCamera(Camera ca)
    {
        // Runs only during the sign-up guide at the PlayIdol big step; BuildGuideDic is called
        // before the four AttachCamera calls.
        if (mStarShowSignUpGuideMgr != null && StarShowSignInfoData.SignUpIsGuiding() && StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            mStarShowSignUpGuideMgr.BuildGuideDic();

            mStarShowSignUpGuideMgr.AttachCamera(EStarShowSignUpGuideStep.ThreePointPraiseBtn, ca);
            mStarShowSignUpGuideMgr.AttachCamera(EStarShowSignUpGuideStep.ThreePointPraiseOneBtn, ca);
            mStarShowSignUpGuideMgr.AttachCamera(EStarShowSignUpGuideStep.ThreePointFlowerBtn, ca);
            mStarShowSignUpGuideMgr.AttachCamera(EStarShowSignUpGuideStep.ThreePointFlowerOneBtn, ca);

            // At the ThreePointSwitchBtn small step the cameras are attached, but the guide is not
            // shown from here.
            if (StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep != EStarShowSignUpGuideStep.ThreePointSwitchBtn)
            {
                mStarShowSignUpGuideMgr.ShowCurrentGuide();
            }
        }
    }

    /// <summary>
    /// 设置角色ID
    /// </summary>
    /// <param name="roleId"></param>
    public void SetRoleID(uint roleId, EArrawPivot arrawPivot)
    {
        // An id of 0 hides the whole panel and leaves the previous mRoleID unchanged.
        if (roleId == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            mRoleID = roleId;
            SetPrarseAndFlowerInfo(arrawPivot);
        }
    }

    public void SetShowPlayer(PlayerBase showPlayer, GameObject dragEventAccepter)
    {
        // Both the player and its UIRoleCamera are needed; otherwise nothing is set and
        // mPlayerModel keeps its old value.
        if (showPlayer != null && showPlayer.UIRoleCamera != null)
        {
            mPlayerModel = showPlayer;
            var colliderGo = new GameObject();
            colliderGo.transform.parent = mPlayerModel.transform;
            colliderGo.transform.localPosition = Vector3.zero;
            colliderGo.transform.localScale = Vector3.one;
            mCapsuleCollider = colliderGo.AddComponent<CapsuleCollider>();
            // The capsule points along Y (direction 1), with center 1 and height 2.2, so it covers
            // local Y from -0.1 to 2.1 with radius 0.25.
            mCapsuleCollider.center = new Vector3(0, 1, 0);
            mCapsuleCollider.radius = 0.25f;
            mCapsuleCollider.height = 2.2f;
            mCapsuleCollider.direction = 1;
            colliderGo.layer = (int)GameLayer.Player_UI;

            // The mask holds only the Player_UI layer, so this camera's events reach only the
            // collider on that layer.
            UICamera tempUICamera = mPlayerModel.UIRoleCamera.AddComponent<UICamera>();
            tempUICamera.eventReceiverMask = 1 << (int)GameLayer.Player_UI;

            TouchCheck touchCheck = colliderGo.AddComponent<TouchCheck>();
            // TouchCheck on the collider targets this panel's gameObject and the given drag
            // receiver.
            touchCheck.SetTarget(gameObject, dragEventAccepter);
        }
    }

    public void ClearData()
    {
        if (mActionInfoList != null)
        {
            mActionInfoList.Clear();
        }

        if (mAniNameDic != null)
        {
            mAniNameDic.Clear();
        }

        // Clips are released while mPlayerModel is still set; the references are nulled only
        // afterwards, because the release goes through RoleStyle.
        if (mClipNameList != null && mPlayerModel != null && mPlayerModel.RoleStyle != null)
        {
            for (int i = mClipNameList.Count - 1; i >= 0; --i)
            {
                mPlayerModel.RoleStyle.ReleaseSingleExtraAni(mClipNameList[i]);
            }
        }

        mCapsuleCollider = null;
        mClipNameList = null;
        mPlayerModel = null;
        mIsWaitingPlayAni = false;

        //销毁语音
        if (mVoicePlayInfo != null)
        {
            mVoicePlayInfo = null;
            MediaPlayer.MediaPlayerMgr.Resume();
        }
    }

    /// <summary>
    /// 控制应援屏蔽层
    /// </summary>
    public void ShowBlocking()
    {
        if (mBlocking != null)
        {
            // The layer follows the widgets: on if either one shows its items, off if neither
            // does.
            if (mPraiseInfo.IsShowItem || mFlowerInfo.IsShowItem)
            {
                mBlocking.SetActive(true);
            }
            else
            {
                mBlocking.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 更新应援信息
    /// </summary>
    void UpdatePraiseAndFlowerInfo()
    {
        mPraiseInfo.UpdateUI(ShowSupportTips);
        mFlowerInfo.UpdateUI(ShowSupportTips);
    }

    /// <summary>
    /// 设置应援信息
    /// </summary>
    void SetPrarseAndFlowerInfo(EArrawPivot arrowPivot)
    {
        // Each widget gets its back-reference to this controller before InitUIView sets up its
        // type, arrow pivot and request callback.
        mPraiseInfo.SetPraiseFlowerCtrl(this);
        mFlowerInfo.SetPraiseFlowerCtrl(this);

        mPraiseInfo.InitUIView(EStarShowSupportType.Praise, arrowPivot, ShowSupportTips);
        mFlowerInfo.InitUIView(EStarShowSupportType.Flower, arrowPivot, ShowSupportTips);
    }

    /// <summary>
    /// 输入将要显示的应援提示消息
    /// </summary>
    /// <param name="supportType"></param>
    /// <param name="count"></param>
    void ShowSupportTips(EStarShowSupportType supportType, short count)
    {
        // During the PlayIdol guide step no request is sent: the method shows a success tip,
        // finishes the matching guide step and returns before storing the pending type and count.
        if(StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            string supportTips = string.Empty;

            if (supportType == EStarShowSupportType.Praise)
            {
                supportTips = SystemTips.GetTipsContent("StarShowSignUp_Guide_PraiseSuccessTips");
                mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointPraiseOneBtn);
            }
            else if (supportType == EStarShowSupportType.Flower)
            {
                supportTips = SystemTips.GetTipsContent("StarShowSignUp_Guide_FlowerSuccessTips");
                mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointFlowerOneBtn);
            }

            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(supportTips);
            return;
        }

        mSupportType = supportType;
        mSupportCount = count;

        // The cost for this type and count goes into the confirmation text; confirming calls
        // IsEnough.
        int costCount = StarShowSignInfoData.GetSingleOperationCost(supportType, count);
        string supportMoreTips = string.Empty;
        if (supportType == EStarShowSupportType.Praise)
        {
            supportMoreTips = SystemTips.GetTipsContent("StarShowPraise_Txt", string.Empty, costCount.ToString());
            TipsBoxMgr.ShowYesNoTipsBox(supportMoreTips, new CallBKNoData(IsEnough));
        }
        else if (supportType == EStarShowSupportType.Flower)
        {
            // Flowers also need IsFashionEnough; if it fails, a toast replaces the confirmation
            // box, so IsEnough is never reached.
            if (StarShowSignInfoData.IsFashionEnough())
            {
                supportMoreTips = SystemTips.GetTipsContent("StarShowFlower_Txt", string.Empty, costCount.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(supportMoreTips, new CallBKNoData(IsEnough));
            }
            else
            {
                string tips = SystemTips.GetTipsContent("StarShow_FashionNotEnough");
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);
            }
        }
    }

    void IsEnough()
    {
        // If resources are short, praise shows an OK box, and every other type goes to
        // QueryWhetherNeedCharge, which also shows only an OK box.
        if (StarShowSignInfoData.IsEnough(mSupportType, mSupportCount))
        {
            SendSupportReq();
        }
        else if (mSupportType == EStarShowSupportType.Praise)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShowPraiseCardNotEnough_Txt"));
        }
        else
        {
            QueryWhetherNeedCharge();
        }
    }

    void QueryWhetherNeedCharge()
    {
        string tips = SystemTips.GetTipsContent("StarShowFlowerMoneyNotEnough_Txt");
        TipsBoxControl.ShowOKTipsBox(tips);
    }

    void SendSupportReq()
    {
        // The flag is cleared before sending, so OnSupportRes handles the reply to this request.
        mHasShowTips = false;
        StarShowSignInfoData.SendSupportMsg((byte)mSupportType, mRoleID, mSupportCount);
    }

    /// <summary>
    /// 加载动画
    /// </summary>
    /// <param name="actionInfoList"></param>
    public IEnumerator LoadAnimations(List<StarShowActionInfo> actionInfoList)
    {
        // Clears the previous list's contents, then replaces it with the caller's list.
        // mPlayerModel must already be set by SetShowPlayer.
        if (mActionInfoList != null)
        {
            mActionInfoList.Clear();
        }

        mActionInfoList = actionInfoList;

        IEnumerator itor = null;

        if (actionInfoList != null && mPlayerModel.RoleStyle != null)
        {
            List<CStarShowActionInfo> cStarshowActionList = new List<CStarShowActionInfo>();
            List<string> clipNameList = new List<string>();

            for (int i = 0; i < actionInfoList.Count; ++i)
            {
                // Action ids that StarShowFanDataMgr can't resolve are skipped, so they get no
                // clip and no group entry.
                CStarShowActionInfo actionInfo = StarShowFanDataMgr.GetActionInfo(actionInfoList[i].m_nActionID);
                if (actionInfo != null)
                {
                    string clipName = actionInfo.ActionAnimationName;
                    cStarshowActionList.Add(actionInfo);
                    clipNameList.Add(clipName);

                    itor = mPlayerModel.RoleStyle.AddSingleAnimation(clipName, WrapMode.Once, CharacterExtendAnimationPriority.StarShow);
                    // Drives the loader's enumerator step by step and waits one frame per step, so
                    // the clips load one after another.
                    while (itor.MoveNext()) { yield return null; }
                }
            }

            itor = HandleActionListData(cStarshowActionList);
            while (itor.MoveNext()) { yield return null; }

            mClipNameList = null;
            // Assigned only after every clip in the loop has loaded, so a ClearData that runs
            // mid-load doesn't see the new names.
            mClipNameList = clipNameList;
        }

        yield break;
    }


    /// <summary>
    /// 动作列表初始化
    /// </summary>
    /// <param name="cStarShowActionList"></param>
    /// <returns></returns>
    IEnumerator HandleActionListData(List<CStarShowActionInfo> cStarShowActionList)
    {
        // Clearing first is required, because the three Add calls below would throw on keys that
        // already exist.
        mAniNameDic.Clear();

        List<CStarShowActionInfo> praiseActionList = new List<CStarShowActionInfo>();
        List<CStarShowActionInfo> flowerActionList = new List<CStarShowActionInfo>();
        List<CStarShowActionInfo> touchActionList = new List<CStarShowActionInfo>();

        for (int i = 0; i < cStarShowActionList.Count; ++i)
        {
            if (cStarShowActionList[i].ActionType == EStarShowInteractionType.Praised)
            {
                praiseActionList.Add(cStarShowActionList[i]);
            }
            else if (cStarShowActionList[i].ActionType == EStarShowInteractionType.Flowers)
            {
                flowerActionList.Add(cStarShowActionList[i]);
            }
            else
            {
                // Every type other than Praised and Flowers goes to Touch; for example, the types
                // Praised, Touch, Flowers, Praised give groups of sizes 2, 1 and 1.
                touchActionList.Add(cStarShowActionList[i]);
            }
        }
        mAniNameDic.Add(EStarShowInteractionType.Praised, praiseActionList);
        mAniNameDic.Add(EStarShowInteractionType.Flowers, flowerActionList);
        mAniNameDic.Add(EStarShowInteractionType.Touch, touchActionList);

        // A single yield lets LoadAnimations drive this method like the clip loaders.
        yield return null;
    }

    /// <summary>
    /// A linear search that returns the first record with a matching id, or null if the list is
    /// null or has no match.
    /// </summary>
    StarShowActionInfo GetActionByID(byte actionID)
    {
        StarShowActionInfo actionInfo = null;
        if (mActionInfoList != null)
        {
            for (int index = 0; index < mActionInfoList.Count; index++)
            {
                if (mActionInfoList[index].m_nActionID == actionID)
                {
                    actionInfo = mActionInfoList[index];
                    break;
                }
            }
        }

        return actionInfo;
    }

    #region 网络消息回调
    void OnSyncRefresh(GameMsgBase msg)
    {
        UpdatePraiseAndFlowerInfo();
    }

    void OnSupportRes(GameMsgBase msg)
    {
        // Only a response to this controller's own request is handled.
        if (!mHasShowTips)
        {
            GameMsg_S2C_StarShow_SupportRes res = msg as GameMsg_S2C_StarShow_SupportRes;
            if (res != null)
            {
                // The animation group is chosen from the raw byte m_nSupportType.
                if (res.m_nSupportType == (byte)EStarShowSupportType.Praise)
                {
                    RandomAniName(EStarShowInteractionType.Praised);
                }
                else if (res.m_nSupportType == (byte)EStarShowSupportType.Flower)
                {
                    RandomAniName(EStarShowInteractionType.Flowers);
                }

                UpdatePraiseAndFlowerInfo();
                ShowSupportResultTips(res);
            }
            // The flag is set again even if the cast fails, so each message ends the pending
            // state.
            mHasShowTips = true;
        }
    }

    void ShowSupportResultTips(GameMsg_S2C_StarShow_SupportRes res)
    {
        string tips = null;

        // The tip key is built from m_nResult, with a _Praise or _Flower suffix in some cases.
        // Most cases fall through to the toast at the end; some show a modal box and return. A
        // result not listed here leaves tips null for the toast.
        switch (res.SupportRes)
        {
            case EStarShowSupportRes.Suc_OnlySupport:
                if (res.SupportType == EStarShowSupportType.Praise)
                {
                    tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult + "_Praise", string.Empty, res.m_nChangeScore.ToString(), res.m_nExtraValue.ToString());
                }
                else if (res.SupportType == EStarShowSupportType.Flower)
                {
                    tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult + "_Flower", string.Empty, res.m_nChangeScore.ToString(), res.m_nExtraValue.ToString());
                }
                break;

            case EStarShowSupportRes.Suc_BecomeFun:
                // Becoming a fan shows a modal box with the extra value, then a toast of the score
                // change under a fixed key.
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult, string.Empty, res.m_nExtraValue.ToString());
                TipsBoxMgr.ShowOKTipsBox(tips);
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_1_1", string.Empty, res.m_nChangeScore.ToString());
                break;

            case EStarShowSupportRes.Suc_CurFunFull:
                if (res.m_nSupportType == (byte)EStarShowSupportType.Praise)
                {
                    tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult + "_Praise", string.Empty, res.m_nChangeScore.ToString());
                }
                else if (res.m_nSupportType == (byte)EStarShowSupportType.Flower)
                {
                    tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult + "_Flower", string.Empty, res.m_nChangeScore.ToString(), res.m_nExtraValue.ToString());
                }
                break;

            case EStarShowSupportRes.Suc_BecomeSuper:
            case EStarShowSupportRes.Suc_Fan2Super:
                // These two results show only the modal box and skip the toast.
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult, string.Empty, res.m_nChangeScore.ToString());
                TipsBoxMgr.ShowOKTipsBox(tips);
                return;

            case EStarShowSupportRes.Suc_MaxLikeRank:
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult, string.Empty, res.m_nChangeScore.ToString());
                break;

            case EStarShowSupportRes.Suc_MaxFunLimit:
                if (res.SupportType == EStarShowSupportType.Praise)
                {
                    tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult + "_Praise", string.Empty, res.m_nChangeScore.ToString());
                }
                else if (res.SupportType == EStarShowSupportType.Flower)
                {
                    tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult + "_Flower", string.Empty, res.m_nChangeScore.ToString(), res.m_nExtraValue.ToString());
                }
                break;

            case EStarShowSupportRes.Suc_Other:
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult, string.Empty, res.m_nChangeScore.ToString());
                break;

            case EStarShowSupportRes.Suc_IdolFull:
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult, string.Empty, res.m_nChangeScore.ToString());
                break;

            case EStarShowSupportRes.Full:
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult);
                break;

            case EStarShowSupportRes.WrongStage:
            case EStarShowSupportRes.WrongCount:
            case EStarShowSupportRes.NotSignup:
            case EStarShowSupportRes.NotOnline:
            case EStarShowSupportRes.NotEnoughItemOrMoney:
                // Error results show only a modal box.
                tips = SystemTips.GetTipsContent("StarShowPraiseOrFlowerResult_Txt_" + res.m_nResult);
                TipsBoxMgr.ShowOKTipsBox(tips);
                return;
        }

        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);
    }
    #endregion

    void OnClickVoiceBtn()
    {
        // The saved setting follows the checkbox; the toast key includes the bool's text, True or
        // False.
        PlayerSetting.StarShowVoiceSwitch = mVoiceCheckBox.isChecked;
        string tips = SystemTips.GetTipsContent("InfoCard_StarShowVoiceSwitch_" + PlayerSetting.StarShowVoiceSwitch + "_Txt");
        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);
    }

    void OnClick()
    {
        // A touch is ignored while the current animation's countdown is running.
        if (mIsWaitingPlayAni == false)
        {
            RandomAniName(EStarShowInteractionType.Touch);
        }
    }

    void OnClickClose()
    {
        if (mFlowerInfo != null)
        {
            mFlowerInfo.CloseChildItem();
        }

        if (mPraiseInfo != null)
        {
            mPraiseInfo.CloseChildItem();
        }

        if (mBlocking != null)
        {
            mBlocking.SetActive(false);
        }
    }

    void RandomAniName(EStarShowInteractionType interactionType)
    {
        if (mAniNameDic.ContainsKey(interactionType))
        {
            List<CStarShowActionInfo> actionInfoList = mAniNameDic[interactionType];

            if (actionInfoList.Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so with 3 actions the
                // index is 0, 1 or 2. An empty group does nothing.
                int randomIndex = UnityEngine.Random.Range(0, actionInfoList.Count);
                CStarShowActionInfo realActionInfo = actionInfoList[randomIndex];

                // The countdown is set before the clip starts, so a touch arriving in between is
                // already blocked.
                SettAniWaitTime(interactionType, realActionInfo);
                PlayAnimation(realActionInfo);
                PlayVoice(realActionInfo.ActionID);
            }
        }
    }

    void PlayAnimation(CStarShowActionInfo cActionInfo)
    {
        //播放动画
        if (mPlayerModel.RoleStyle != null)
        {
            // The effect that is already playing is recycled before the action's own effect is
            // spawned on the model's current layer.
            mPlayerModel.RoleStyle.RecyclePlayingEffect();
        }


        if (mPlayerModel != null)
        {
            EffectSpawn.Instance.Spawn(cActionInfo.m_strEffectName, mPlayerModel.transform, mPlayerModel.m_CurrentPlayerLayer);

            // The clip crossfades only if the animation has a clip with that name; otherwise an
            // error is logged and nothing plays.
            if (mPlayerModel.RoleStyle.OwnerAni.GetClip(cActionInfo.ActionAnimationName))
            {
                mPlayerModel.RoleStyle.OwnerAni.CrossFade(cActionInfo.ActionAnimationName);
            }
            else
            {
                Debug.LogError("The Animation :" + cActionInfo.ActionAnimationName + "is not exit!");
            }
        }
    }

    void SettAniWaitTime(EStarShowInteractionType interactionType, CStarShowActionInfo cActionInfo)
    {
        if (mPlayerModel != null && mPlayerModel.RoleStyle != null)
        {
            AnimationClip clipInfo = mPlayerModel.RoleStyle.OwnerAni.GetClip(cActionInfo.ActionAnimationName);
            if (clipInfo != null)
            {
                // The wait is the clip length plus 0.2 s, so a 1.5 s clip blocks touches for 1.7
                // s. If the clip is missing, the flag is left as it was.
                mWaitingforTime = clipInfo.length + 0.2f;
                mIsWaitingPlayAni = true;
            }
        }
    }

    //当聊天中触发应援操作时
    void OnHideGuideDialog()
    {
        // Continues the dialog guide when the guide data reports that the PraiseFlower step should
        // advance.
        if (mStarShowSignUpGuideMgr != null && StarShowSignInfoData.IsGuideToNext("PraiseFlower"))
        {
            mStarShowSignUpGuideMgr.DialogGuideContinue();
        }
    }

    #region 语音播放协议

    private void OnPlayVoiceEnd(string s)
    {
        // Background media is resumed when any voice ends; the end toast appears only if the line
        // ended by itself.
        MediaPlayer.MediaPlayerMgr.Resume();

        if (mVoicePlayInfo != null && mVoicePlayInfo.IsAutoEnd)
        {
            string str = SystemTips.GetTipsContent("Chat_PlayVoiceEnd");
            PCommonLogic.ShowToast(str);
        }
        mVoicePlayInfo = null;
    }

    private void PlayVoice(byte actionID)
    {
        // Speech plays when StarShowVoiceSwitch is false, and the record must have a voice.
        // PlaySpeech is called before the comparison below.
        if (!PlayerSetting.StarShowVoiceSwitch)
        {
            StarShowActionInfo info = GetActionByID(actionID);
            if (info != null && info.IsHasVoice)
            {
                PSpeechLogic.PlaySpeech(info.m_strVoiceID);
                VoicePlayInfo voiceInfo = new VoicePlayInfo(info.m_strVoiceID, info.m_nDuration);
                if (mVoicePlayInfo == null)
                {
                    mVoicePlayInfo = voiceInfo;
                    mVoicePlayInfo.IsAutoEnd = true;
                    MediaPlayer.MediaPlayerMgr.Pause();
                }
                else
                {
                    // The same URL as the current line acts as a toggle: the state is cleared and
                    // media resumes. A different URL replaces the current line and pauses media.
                    if (mVoicePlayInfo.VoiceUrl.Equals(voiceInfo.VoiceUrl))
                    {
                        mVoicePlayInfo.IsAutoEnd = false;
                        mVoicePlayInfo = null;
                        MediaPlayer.MediaPlayerMgr.Resume();
                    }
                    else
                    {
                        mVoicePlayInfo = voiceInfo;
                        mVoicePlayInfo.IsAutoEnd = true;
                        MediaPlayer.MediaPlayerMgr.Pause();
                    }
                }
            }
        }
        else
        {
            if (mVoicePlayInfo != null)
            {
                // With the switch on, the current line is marked as not ending by itself and
                // speech stops; mVoicePlayInfo stays set here.
                mVoicePlayInfo.IsAutoEnd = false;
                PSpeechLogic.StopSpeech();
            }
        }
    }
    #endregion
}
