/*
 * Drives one expandable support button on the star show sign-up screen. InitUIView stores the
 * support type, hides the child panel, passes the type and click callback to each SinglePraise in
 * the list, and puts the arrow in its closed pose for the chosen pivot. A click during sign-up
 * finishes the matching guide step, toggles the child panel, flips the arrow between its open and
 * closed pose, and reports the toggle to the shared flower controller. SetPraiseFlowerCtrl must
 * run before a click, because the guide step is reached through that controller.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using System.Collections.Generic;
using UnityEngine;

public class PraiseInfo : MonoBehaviour
{
    /// <summary>
    /// Mirrors whether the child panel is open; only ShowChildItem writes it, after each toggle.
    /// </summary>
    public bool IsShowItem
    {
        get;
        set;
    }

    /// <summary>
    /// These positions are authored for the Right pivot; SetArrowPos mirrors the arrow ones on x
    /// for any other pivot.
    /// </summary>
    [SerializeField]
    private Vector3 mArrowOpenPos = Vector3.zero;
    [SerializeField]
    private Vector3 mArrowClosePos = Vector3.zero;
    [SerializeField]
    private Vector3 mSimpleGridRightPos = Vector3.zero;
    [SerializeField]
    private Vector3 mSimpleGridLeftPos = Vector3.zero;

    [SerializeField]
    private UISprite mPraiseSprite;
    [SerializeField]
    private UIImageButton mImageBtn;
    [SerializeField]
    private GameObject mParents;
    [SerializeField]
    private Transform mTransArraw;
    [SerializeField]
    private List<SinglePraise> mSinglePraiseList;
    /// <summary>
    /// Arrow rotation in degrees for the open pose; the closed pose uses 180 minus this value.
    /// </summary>
    private float mRot_Z;
    private StarShowPraiseFlowerCtrl mStarShowPraiseFlowerCtrl;

    private Vector3 mCurrentArrowOpenPos = Vector3.zero;
    private Vector3 mCurrentArrowClosePos = Vector3.zero;

    private EStarShowSupportType mSupportType;

    public void SetPraiseFlowerCtrl(StarShowPraiseFlowerCtrl praiseFlowerCtrl)
    {
        mStarShowPraiseFlowerCtrl = praiseFlowerCtrl;
    }

    public void InitUIView(EStarShowSupportType supportType, EArrawPivot arrowPivot, Callback<EStarShowSupportType, short> cb)
    {
        mSupportType = supportType;
        // The panel starts hidden, so the first ShowChildItem toggle opens it.
        mParents.gameObject.SetActive(false);
        SetPraiseList(supportType, cb);
        HandleArrowShow(arrowPivot);
        // Starts in the closed pose: Left gives 180 - 0 = 180 degrees, Right gives 180 - 180 = 0.
        SetArrowTowards(180 - mRot_Z);
    }

    public void UpdateUI(Callback<EStarShowSupportType, short> cb)
    {
        SetPraiseList(mSupportType, cb);
    }

    public void CloseChildItem()
    {
        if (mParents != null)
        {
            // Acts only when the panel is open, so the toggle always closes it; outside sign-up
            // ShowChildItem returns early and the panel stays open.
            if (mParents.activeSelf)
            {
                ShowChildItem();
            }
        }
    }

    private void SetPraiseList(EStarShowSupportType supportType, Callback<EStarShowSupportType, short> cb)
    {
        if (this.mSinglePraiseList != null)
        {
            for (int i = 0; i < this.mSinglePraiseList.Count; i++)
            {
                if (this.mSinglePraiseList[i] != null)
                {
                    this.mSinglePraiseList[i].InitUIView(supportType, cb);
                }
            }
        }
    }

    private void HandleArrowShow(EArrawPivot arrowPivot)
    {
        SetArrowRot(arrowPivot);
        SetArrowPos(arrowPivot);
        // The arrow is placed at the closed position to match the hidden panel.
        mTransArraw.localPosition = mCurrentArrowClosePos;
        mParents.transform.localPosition = GetSimpleGridPos(arrowPivot);
    }

    Vector3 GetSimpleGridPos(EArrawPivot arrowPivot)
    {
        if (arrowPivot == EArrawPivot.Right)
        {
            return mSimpleGridRightPos;
        }
        else
        {
            return mSimpleGridLeftPos;
        }
    }
    void SetArrowPos(EArrawPivot arrowPivot)
    {
        if (arrowPivot == EArrawPivot.Right)
        {
            mCurrentArrowOpenPos = this.mArrowOpenPos;
            mCurrentArrowClosePos = this.mArrowClosePos;
        }
        else
        {
            // Any pivot that is not Right mirrors on x: an authored open position (30, 5, 0)
            // becomes (-30, 5, 0).
            mCurrentArrowOpenPos = new Vector3(-mArrowOpenPos.x, mArrowOpenPos.y, mArrowOpenPos.z);
            mCurrentArrowClosePos = new Vector3(-mArrowClosePos.x, mArrowClosePos.y, mArrowClosePos.z);
        }
    }

    /// <summary>
    /// A pivot other than Left or Right leaves mRot_Z at its previous value.
    /// </summary>
    void SetArrowRot(EArrawPivot arrowPivot)
    {
        if (arrowPivot == EArrawPivot.Left)
        {
            this.mRot_Z = 0;
        }
        else if (arrowPivot == EArrawPivot.Right)
        {
            this.mRot_Z = 180;
        }
    }

    private void OnClickItemSelf()
    {
        // Outside the sign-up phase a tip is shown instead, and nothing toggles.
        if (StarShowSignInfoData.State != StarShowState.SigningUp)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SignUp_Finish"));
            return;
        }

        HanleGuide();
        ShowChildItem();
    }

    private void ShowChildItem()
    {
        // The check is repeated here because CloseChildItem calls this directly, without going
        // through OnClickItemSelf.
        if (StarShowSignInfoData.State != StarShowState.SigningUp)
        {
            return;
        }

        if (mParents)
        {
            // Toggles visibility; the branch below reads the new state, so an opened panel gets
            // rotation mRot_Z and the open position, and a closed one gets 180 - mRot_Z and the
            // closed position.
            mParents.gameObject.SetActive(!mParents.activeSelf);
            if (mParents.activeSelf)
            {
                SetArrowTowards(this.mRot_Z);
                SetArrowPos(mCurrentArrowOpenPos);
            }
            else
            {
                SetArrowTowards(180 - this.mRot_Z);
                SetArrowPos(mCurrentArrowClosePos);
            }
            IsShowItem = mParents.activeSelf;
            if (mStarShowPraiseFlowerCtrl != null)
            {
                mStarShowPraiseFlowerCtrl.ShowBlocking();
            }
        }
    }

    private void SetArrowTowards(float rot_z)
    {
        mTransArraw.localEulerAngles = new Vector3(0, 0, rot_z);
    }

    private void SetArrowPos(Vector3 localPos)
    {
        mTransArraw.localPosition = localPos;
    }

    private void HanleGuide() 
    {
        // Runs only in the PlayIdol guide stage; Praise and Flower each finish their own guide
        // step, and other support types finish none.
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol) &&
                mStarShowPraiseFlowerCtrl.StarShowSignUpGuideMgr != null)
        {
            if (mSupportType == EStarShowSupportType.Praise)
            {
                mStarShowPraiseFlowerCtrl.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointPraiseBtn);
            }
            else if (mSupportType == EStarShowSupportType.Flower)
            {
                mStarShowPraiseFlowerCtrl.StarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointFlowerBtn);
            }
        }
    }

    /// <summary>
    /// Greys the sprite and disables the button when enable is false; an unassigned reference is
    /// skipped.
    /// </summary>
    public void SetBtnState(bool enable)
    {
        if (mPraiseSprite != null)
		{
            mPraiseSprite.color = enable ? Color.white : Color.gray; 
		}
        if (mImageBtn != null)
        {
            mImageBtn.enabled = enable;
        }
    }
}
