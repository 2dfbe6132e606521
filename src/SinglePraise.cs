/*
 * Sets up one support option button with a fixed amount. Its label shows the amount; for Praise it
 * is disabled when the amount exceeds StarShowSignInfoData.MaxStarShowPraiseCount; a click reports
 * the support type and amount through the callback PraiseInfo passed in.
 */
using UnityEngine;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Common;
/// <summary>
/// 点赞的单个item
/// </summary>
public class SinglePraise : MonoBehaviour
{
    [SerializeField]
    private UIImageButton mSelfImageButton;
    [SerializeField]
    private UILabel mPraiseCountLabel;
    [SerializeField]
    private int mCount;
    private EStarShowSupportType mStarShowSupportType;

    private Callback<EStarShowSupportType, short> mOnClickCb;

    public void InitUIView(EStarShowSupportType supportType, Callback<EStarShowSupportType, short> cb)
    {
        mStarShowSupportType = supportType;
        if (supportType == EStarShowSupportType.Praise)
        {
            mPraiseCountLabel.text = "赞x" + mCount;
            // Example: with a maximum of 5, an amount of 10 disables the button; Flower buttons
            // keep their previous enabled state.
            if (StarShowSignInfoData.MaxStarShowPraiseCount < mCount)
            {
                mSelfImageButton.isEnabled = false;
            }
            else 
            {
                mSelfImageButton.isEnabled = true;
            }
        }
        else
        {
            mPraiseCountLabel.text = "送花x" + mCount;
        }
        mOnClickCb = cb;
    }

    private void OnClickItemSelf()
    {
        if (mOnClickCb != null)
        {
            mOnClickCb(mStarShowSupportType, (short)mCount);
        }
    }
}
