/*
 * Runs the praise and call-praise buttons of the catwalk battle UI. A click sends a request only
 * when the cooldown from CatWalkBattleData is over, and it stamps the send time first. The server
 * result handlers then refresh the matching button's cooldown mask. They play a +1 float for the
 * main player's successful praise, replay the call-praise tip tween for any successful call, and
 * show an error tip keyed by the result code. RefreshUI turns the remaining count and cooldown
 * into one of three mask states in SetBtnState.
 */
using UnityEngine;
using System;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;

public class CatWalkPraiseUI_Control : MonoBehaviour {
    
    public CatWalkPraiseUI_Control() {}
    
    [SerializeField]
    UITweener mTweenTipsPraise;
    
    [SerializeField]
    Transform mPraiseParent;
    
    [SerializeField]
    FloatUpPrefab mFloatUpPrefab;
    
    [SerializeField]
    UIImageButton mImageBtnPraise;
    
    [SerializeField]
    UIImageButton mImageBtnCallPraise;
    
    [SerializeField]
    TweenFilledSprite mPraiseMask;
    
    [SerializeField]
    TweenFilledSprite mCallPraiseMask;
    
    /// <summary>
    /// Floating +number label. Each show restarts its position and scale tweens toward a slightly
    /// random point, and the label hides itself when scaling ends.
    /// </summary>
    [Serializable]
    class FloatUpPrefab {
        
        public FloatUpPrefab() {}
        public GameObject mSelfGameObject;
        public UILabel mLabelNum;
        public TweenPosition mTweenPositionComponent;
        public TweenScale mTweenScaleComponent;
        
        public int mPosOffset = 20;
        
        Vector3 mCachedTweenTo = Vector3.zero;
        
        public void OnInitUI(int number) {
            if (mTweenPositionComponent == null || mTweenScaleComponent == null) {
                return ;
            }
            // The tween's target is captured on the first call while the cache is zero, so each
            // call offsets from that target and not from the last random one. For example, a
            // target of (0,50,0) with offset 20 ends anywhere from (0,50) to (19,69).
            if (mCachedTweenTo == Vector3.zero) {
                mCachedTweenTo = mTweenPositionComponent.to;
            }
            UIUtils.SetActive(mSelfGameObject, true);
            mTweenPositionComponent.to = mCachedTweenTo + new Vector3(UnityEngine.Random.Range(0, mPosOffset), UnityEngine.Random.Range(0, mPosOffset), 0);
            UIUtils.LabelShow(mLabelNum, "+"+number);
            UIUtils.ReExecuteUITweener(mTweenPositionComponent);
            UIUtils.ReExecuteUITweener(mTweenScaleComponent);
            // Assignment replaces any earlier delegate rather than adding another one.
            mTweenScaleComponent.onFinished = delegate(UITweener tween) {
                UIUtils.SetActive(mSelfGameObject, false);
            };
        }
    }
    
    public void OnInitUI(bool isEnable) {
        gameObject.SetActive(true);
        UIUtils.SetActive<UITweener>(mTweenTipsPraise, false);
        if (mPraiseParent == null) {
            // Found by path only when the serialized reference is empty.
            mPraiseParent = transform.FindChild("Anchor_Center/PraisePanel");
        }
        UIUtils.SetActive(mPraiseParent, isEnable);
        if (isEnable) {
            // Both buttons are refreshed; true selects praise and false selects call praise.
            RefreshUI(true);
            RefreshUI(false);
        }
    }
    
    public void OnHideUI() {
        gameObject.SetActive(false);
    }
    
    public void OnPraiseResult(GameMsgBase msg) {
        GameMsg_S2C_TShow_PraiseResult praiseResult = msg as GameMsg_S2C_TShow_PraiseResult;
        // Results for other players' praise are ignored.
        if (praiseResult != null && CommonLogicData.MainPlayerID == praiseResult.PraiseRoleId) {
            RefreshUI(true);
            if (praiseResult.Error == CatWalkPraiseRes.Scuess) {
                if (mFloatUpPrefab != null) {
                    mFloatUpPrefab.OnInitUI(1);
                }
            } else {
                // The tip key ends in the numeric result code, e.g. code 2 reads
                // CatWalkPraise_Res_2.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkPraise_Res_" + (int)praiseResult.Error));
            }
        }
    }
    
    public void OnCallPraiseResult(GameMsgBase msg) {
        GameMsg_S2C_TShow_CallPraiseResult resut = msg as GameMsg_S2C_TShow_CallPraiseResult;
        if (resut != null) {
            // The tip tween replays for any player's successful call, but the button refresh and
            // the error tip happen only for the main player's own call.
            if (resut.Error == CatWalkPraiseRes.Scuess) {
                UIUtils.ReExecuteUITweener(mTweenTipsPraise);
            }
            if (resut.CallPraiseRoleId == CommonLogicData.MainPlayerID) {
                RefreshUI(false);
                if (resut.Error != CatWalkPraiseRes.Scuess) {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkPraise_Res_" + (int)resut.Error));
                }
            }
        }
    }
    
    void RefreshUI(bool isPraise) {
        if (isPraise) {
            SetBtnState (CatWalkData.TShowPraiseData.m_nMaxPraiseCount > 0, CatWalkBattleData.GetCurrentPraiseCD(), mPraiseMask);
        } else {
            // Call praise is offered only at dance group position 3 or 4; every other position
            // hides the button.
            bool isShow = MyDanceGroupData.m_MyPosition == 4 || MyDanceGroupData.m_MyPosition == 3;
            UIUtils.SetActive(mImageBtnCallPraise, isShow);
            if (isShow) {
                SetBtnState (CatWalkData.TShowPraiseData.m_nMaxCallPraiseCount > 0, CatWalkBattleData.GetCurrentCallPraiseCD(), mCallPraiseMask);
            }
        }
    }
    
    /// <summary>
    /// Three states. If allowed and cooling down, the mask shows and fills over cdTime. If allowed
    /// and ready, the mask is hidden. If not allowed, the mask stays visible with its tween
    /// disabled, so the button stays covered.
    /// </summary>
    void SetBtnState(bool isSatisfy, int cdTime, TweenFilledSprite mask) {
        if (mask != null) {
            if (isSatisfy) {
                if (cdTime > 0) {
                    mask.gameObject.SetActive(true);
                    mask.Reset();
                    mask.Play(true);
                                        mask.duration = cdTime;
                }
                else {
                    mask.gameObject.SetActive(false);
                }
            }
            else {
                mask.Reset();
                mask.enabled = false;
                mask.gameObject.SetActive(true);
            }
        }
    }
    
    void OnClickPraiseBtn() {
        if (CatWalkBattleData.GetCurrentPraiseCD() <= 0) {
            // Stamps the send time in seconds once the cooldown check passes, then sends the
            // request.
            CatWalkBattleData.LastPraiseTime = CommonFunc.ConvertDateTimeToSecond(DateTime.Now);
            GameMsg_C2S_TShow_Praise msg = new GameMsg_C2S_TShow_Praise();
            NetworkMgr.SendMsg(msg);
        }
    }
    
    void OnClickCallPraiseBtn() {
        if (CatWalkBattleData.GetCurrentCallPraiseCD() <= 0) {
            // Same flow as praise, using the call-praise cooldown and timestamp.
            CatWalkBattleData.LastCallPraiseTime = CommonFunc.ConvertDateTimeToSecond(DateTime.Now);
            GameMsg_C2S_TShow_CallPraise msg = new GameMsg_C2S_TShow_CallPraise();
            NetworkMgr.SendMsg(msg);
        }
    }
    
    void FinishedPraise() {
        RefreshUI(true);
    }
    
    void FinishedCallPraise() {
        RefreshUI(false);
    }
}
