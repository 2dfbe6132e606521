/*
 * Drives the star show tab bar for the sign-up, suggest-star and interaction tabs, plus a menu
 * that slides between two positions. Selecting a tab or pressing the menu button starts a tween
 * toward the opposite state; mIsTweenOpen flips only when OnTweenFinished runs, and mTweenFinished
 * lets a new selection complete a running tween first. InitUIView must be called first, since it
 * sets the controller UpdateUI uses and selects the sign-up tab. Guide steps tied to the tab and
 * menu buttons are reported to the guide manager.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;

public class StarShowSwitch : MonoBehaviour
{
    [SerializeField]
    private UILabel mSelectNameLabel;
    [SerializeField]
    private Vector3 mVec3InitialPos = new Vector3(-81, 0, 0);
    [SerializeField]
    private Vector3 mVec3MoveToPos = new Vector3(0, 0, 0);
    [SerializeField]
    private TweenPosition mTweenPositionCurrent;
    [SerializeField]
    private Transform mTransArrow;
    [SerializeField]
    private GameObject mBlocking;
    [SerializeField]
    private UICheckboxExtern mSignUpCheckBox;
    [SerializeField]
    private StarShowSignUpGuideMgr StarShowSignUpGuideMgr;
    [SerializeField]
    private Glob_HelpCtrl mHelpCtrl;
    [SerializeField]
    private GameObject mHelpBtn;

    /// <summary>
    /// True while the menu counts as open; each finished tween inverts it and mBlocking is shown
    /// only while it is true.
    /// </summary>
    private bool mIsTweenOpen = true;
    private StarShowSignUICtrl mSignUICtrl;
    private string[] mCurrentText;
    private bool mIsInit;
    private EStarShowTagType mCurrentTagType;
    private bool mTweenFinished;

    public void InitUIView(StarShowSignUICtrl starShowSignUICtrl)
    {
        gameObject.SetActive(true);
        if (!mIsInit)
        {
            LoadBtnText();
        }
        if (mSignUpCheckBox != null)
        {
            mSignUpCheckBox.CheckedWithoutSendMsg = true;
        }
        mSignUICtrl = starShowSignUICtrl;
        // Resetting both flags means the SignUp selection below starts from the open state and
        // tweens the menu to mVec3InitialPos, after which it counts as closed.
        mTweenFinished = true;
        mIsTweenOpen = true;
        UpdateState(EStarShowTagType.SignUp);
        InitHelp();
    }

    private void LoadBtnText()
    {
        string content = SystemTips.GetTipsContent("StarShowSwitch_Txt");
        // UpdateState indexes this array with the tag's byte value, so the tip must hold a
        // ';'-separated entry at every tag's index.
        mCurrentText = content.Split(';');
    }

    /// <summary>
    /// The tween argument is not read, so UpdateState can call this with null to complete a tween
    /// early.
    /// </summary>
    private void OnTweenFinished(UITweener tween)
    {
        mTweenFinished = true;
        mIsTweenOpen = !mIsTweenOpen;
        mBlocking.SetActive(mIsTweenOpen);
    }

    private void InitHelp()
    {
        if (mHelpCtrl != null)
        {
            mHelpCtrl.SetHelp(SystemTips.GetTipsContent("StarShow_Interaction_HelpTitle"), StarShowData.GetHelpString("InteractionHelp"));
            if (!mIsInit)
            {
               if (mHelpBtn != null)
                {
                    mHelpBtn.SetActive(false);
                }
                mHelpCtrl.gameObject.SetActive(true);
				mHelpCtrl.HideHelp();
            }
        }
    }

    private void SetHelpTipsState(EStarShowTagType tagType)
    {
        if (mHelpBtn != null)
        {
            // The help button shows only while the menu is open on the interaction tab.
            mHelpBtn.SetActive(mIsTweenOpen && tagType == EStarShowTagType.Interaction);
        }
    }

    private void OnClickSignBtn(bool isCheck)
    {
        if (isCheck)
        {
            if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol) && StarShowSignUpGuideMgr != null)
            {
                StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointJoinInfoBtn);
            }
            UpdateState(EStarShowTagType.SignUp);
        }
    }

    private void OnClickSuggestBtn(bool isCheck)
    {
        if (isCheck)
        {
            // Outside sign-up the tab switch is refused with a tips box and the panel stays as it
            // was.
            if (StarShowData.State != StarShowState.SigningUp)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SignUp_Finish"));
            }
            else
            {
                if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol) && StarShowSignUpGuideMgr != null)
                {
                    StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointSuggestStar);
                }
                UpdateState(EStarShowTagType.SuggestStar);
            }
        }
    }

    private void OnClickInteractionBtn(bool isCheck)
    {
        if (isCheck)
        {
            UpdateState(EStarShowTagType.Interaction);
        }
    }

    private void UpdateState(EStarShowTagType tagType)
    {
        mCurrentTagType = tagType;
        mSelectNameLabel.text = mCurrentText[(byte)tagType];
        if (mSignUICtrl != null)
        {
            mSignUICtrl.ShowPanelByType(tagType);
        }
        // If a tween is still running, its state flip is applied now, so the next tween starts
        // from the state that tween was heading to.
        if (!mTweenFinished)
        {
            OnTweenFinished(null);
        }
        UpdateUI();
    }

    /// <summary>
    /// While open, the menu tweens from mVec3MoveToPos to mVec3InitialPos and the arrow turns 180
    /// degrees about y; while closed it tweens back with the arrow at zero. Either way the state
    /// itself flips only when the tween finishes.
    /// </summary>
    private void UpdateUI()
    {
        mSignUICtrl.CloseStarShowPraiseFlowerCtrl(mIsTweenOpen);
        SetHelpTipsState(mCurrentTagType);
        if (mIsTweenOpen)
        {
            SetTween(mVec3MoveToPos, mVec3InitialPos, new Vector3(0f, 180f, 0f));
        }
        else
        {
            SetTween(mVec3InitialPos, mVec3MoveToPos, Vector3.zero);
        }
    }

    private void OnClickMenuBtn()
    {
        // During the PlayIdol big step, whichever of the two switch-button steps is current is
        // finished before the menu toggles.
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol))
        {
            if (StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep == EStarShowSignUpGuideStep.ThreePointSwitchBtn)
            {
                this.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointSwitchBtn);
            }
            else if (StarShowSignInfoData.CurrentStarShowSignUpGuideSmallStep == EStarShowSignUpGuideStep.ThreePointSwitchBtn2)
            {
                this.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointSwitchBtn2);
            }
        }
        UpdateUI();
    }

    private void OnClickHelpBtn()
    {
        if (mHelpCtrl != null)
        {
            mHelpCtrl.Show();
        }
    }

    private void SetTween(Vector3 oriPos, Vector3 targetPos, Vector3 angle)
    {
        mTweenPositionCurrent.from = oriPos;
        mTweenPositionCurrent.to = targetPos;
        mTweenPositionCurrent.enabled = true;
        // Reset is called after from and to are set so the enabled tween plays the new range;
        // clearing mTweenFinished marks it as running until OnTweenFinished.
        mTweenPositionCurrent.Reset();
        mTransArrow.localEulerAngles = angle;
        mTweenFinished = false;
    }
}
