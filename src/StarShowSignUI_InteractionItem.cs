/*
 * Renders one interaction action in the paged list and handles its buttons. FillData shows the
 * name and a male or female marker, lays the two out around the label's original position, and
 * sets the lock icon and button states. The selected, unlocked and has-voice checks are read live
 * from StarShowSignInfoData and the parent interaction view on each access. Clicking a locked
 * action opens the unlock detail view. Unlocked actions select or cancel, record or play, and
 * delete voices through the parent view, then refresh the lock and button states.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
/// <summary>
/// 互动表情的每一项
/// </summary>
public class StarShowSignUI_InteractionItem : DragpanelItem
{
    [SerializeField]
    private UISprite mSexSprite;
    [SerializeField]
    private UILabel mActionNameLabel;
    [SerializeField]
    private UISprite mLockSprite;
    [SerializeField]
    private UISprite mSelectSprite;
    [SerializeField]
    private UISprite[] mDeleteSprite;
    [SerializeField]
    private UISprite[] mTapeSprite;
    [SerializeField]
    private UILabel mVocieLabel;        //录音时长

    [SerializeField]
    private UIImageButton mTapeButton;
    [SerializeField]
    private UIImageButton mDeleteButton;

    private StarShowSignUI_Interaction mInteractionUIView;
    private CStarShowActionInfo mCStarShowActionInfo;

    /////////////////////////////////////
    private Vector3 mNameInitPos = Vector3.zero;
    /////////////////////////////////////

    #region 属性
    private bool IsSelect
    {
        get
        {
            return StarShowSignInfoData.IsActionSelected((byte)mCStarShowActionInfo.ID);
        }
    }

    private bool IsUnlock
    {
        get
        {
            // Unlocked when the action is not marked Locked, or when StarShowSignInfoData reports
            // it unlocked.
            return !mCStarShowActionInfo.Locked || StarShowSignInfoData.ActionIsUnlock((byte)mCStarShowActionInfo.ID);
        }
    }

    public bool IsHasVoice
    {
        get
        {
            return mInteractionUIView.IsHaveVoice((byte)mCStarShowActionInfo.ID);
        }
    }
    #endregion
    void Awake()
    {
        // Cached once so HandleNamePosition always starts from the authored position instead of
        // stacking offsets on each refill.
        mNameInitPos = mActionNameLabel.transform.localPosition;
    }
    /// <summary>
    /// 通过传参选择
    /// </summary>
    public void InitUIView(StarShowSignUI_Interaction interactionInfo)
    {
        // Must run before FillData, because the button states read voice data through this view.
        mInteractionUIView = interactionInfo;
    }

    public void FillData(object actionInfo)
    {
        mCStarShowActionInfo = (CStarShowActionInfo)actionInfo;
        if (mCStarShowActionInfo != null)
        {
            mActionNameLabel.text = mCStarShowActionInfo.ActionName;
            HandleSexShow();
            HandleNamePosition();
            HandleLock();
            HandleBtnShow();
        }
    }

    private void UpdateUI()
    {
        if (mCStarShowActionInfo != null)
        {
            HandleLock();
            HandleBtnShow();
        }
    }

    void HandleNamePosition()
    {
        if (mActionNameLabel != null)
        {
            // Example: label at x 0, marker scale 20 so the offset is 10, label scale 1 and
            // printed width 60; the marker goes to 0 - 30 - 10 - 4 = -44 and the label shifts
            // right by 5.
            Vector3 mPos = mNameInitPos;
            //根据性别设置的位置偏移量
            float mOffsetX = mSexSprite.cachedTransform.localScale.x / 2f;

            var mSize = mActionNameLabel.font.CalculatePrintedSize(mActionNameLabel.text, mActionNameLabel.supportEncoding, mActionNameLabel.symbolStyle);
            mPos.x -= mActionNameLabel.cachedTransform.localScale.x * mSize.x / 2f;
            mPos.x -= mOffsetX;
            mPos.x -= 4;
            mSexSprite.transform.localPosition = mPos;

            mPos = mNameInitPos;
            mPos.x += mOffsetX / 2f;
            mActionNameLabel.cachedTransform.localPosition = mPos;
        }
    }

    void HandleSexShow()
    {
        mSexSprite.gameObject.SetActive(true);
        if (mCStarShowActionInfo.ActionUseType == EStarShowActionUseType.Male)
        {
            mSexSprite.spriteName = "tanchuban_nan";
        }
        else if (mCStarShowActionInfo.ActionUseType == EStarShowActionUseType.Female)
        {
            mSexSprite.spriteName = "tanchuban_nv";
        }
        else
        {
            // Actions for either sex hide the marker, but HandleNamePosition still offsets by its
            // scale.
            mSexSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 处理锁的显示
    /// </summary>
    void HandleLock()
    {
        mLockSprite.gameObject.SetActive(IsUnlock ? false : true);
    }

    /// <summary>
    /// 处理两个按钮在可操作和不可操作状态下的切换
    /// </summary>
    void HandleBtnShow()
    {
        if (mVocieLabel != null)
        {
            mVocieLabel.text = mInteractionUIView.VoiceLength((byte)mCStarShowActionInfo.ID);
        }
        // Recording needs the action to be unlocked and selected; deleting also needs an existing
        // voice.
        mTapeButton.isEnabled = IsUnlock && IsSelect;
        mDeleteButton.isEnabled = IsUnlock && IsSelect && IsHasVoice;
        mSelectSprite.alpha = IsSelect ? 1 : 0;

        // When unlocked, only the delete sprite changes with the voice state; the tape sprite
        // keeps its current name.
        if (IsUnlock)
        {
            mDeleteSprite[0].spriteName = IsHasVoice ? "mxxc_hd_button_hui_sc" : "mxxc_hd_button_hui";
        }
        else
        {
            mTapeSprite[0].spriteName = "mxxc_hd_button_hui";
            mDeleteSprite[0].spriteName = "mxxc_hd_button_hui";
        }
    }

    void OnClickSelectBtn()
    {
        if (IsUnlock)
        {
            // Cancelling an action that has a voice asks for confirmation first; without a voice
            // it cancels at once.
            if (IsSelect)
            {
                if (IsHasVoice)
                {
                    TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("StarShowCancelActionConfirm_Txt"),CancelActionAgainConfirm);
                }
                else
                {
                    CancelActionAgainConfirm();
                }
            }
            else
            {
                // When the action can't be added, SelectAction shows its own tip and returns
                // false, leaving the item unchanged.
                if (mInteractionUIView.SelectAction(mCStarShowActionInfo.ActionID))
                {
                    UpdateUI();
                    mSelectSprite.alpha = 1;
                }
            }
        }
        else
        {
            mInteractionUIView.OpenExchangeUI(mCStarShowActionInfo);
        }
    }

    void CancelActionAgainConfirm()
    {
        mInteractionUIView.CancelActionSelect(mCStarShowActionInfo.ActionID);
        UpdateUI();
        mSelectSprite.alpha = 0;
    }

    /// <summary>
    /// 进入录音界面
    /// </summary>
    void OnClickTapeBtn()
    {
        // With voice enabled, an existing voice is played or stopped as a toggle; otherwise the
        // action is stored as the recording target before the tape view opens.
        if (StarShowSignInfoData.IsVoiceOpen())
        {
            if (IsHasVoice)
            {
                mInteractionUIView.PlayActionVoice(mCStarShowActionInfo.ActionID);
            }
            else
            {
                mInteractionUIView.VoiceID(mCStarShowActionInfo.ActionID);
                mInteractionUIView.OpenTapeUI();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShowVoiceClose_Tips_Txt"));
        }
    }

    /// <summary>
    /// 删除当前录音信息
    /// </summary>
    void OnClickDeleteBtn()
    {
        // The voice is deleted through the parent view, then this item's button states are
        // refreshed; the list itself is not refreshed here.
        mInteractionUIView.DeleteActionVoice((byte)mCStarShowActionInfo.ID);
        UpdateUI();
    }

    /// <summary>
    /// 查看该动作对应的动画
    /// </summary>
    void OnClickViewBtn() {
        mInteractionUIView.PlayAni(mCStarShowActionInfo);
    }


    /// <summary>
    /// 点击到整个Item时
    /// </summary>
    private void OnClickItemSelf()
    {
        // Only locked actions react to a click on the item body.
        if (!IsUnlock)
        {
            mInteractionUIView.OpenExchangeUI(mCStarShowActionInfo);
        }
    }
}
