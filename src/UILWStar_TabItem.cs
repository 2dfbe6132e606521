/*
 * A single tab button: InitUI stores the controller that is sent this tab's ID on click. RefreshUI
 * is passed the selected tab ID and switches the scale, positions and effect between the checked
 * and unchecked values, and SetTips turns the red point on or off.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;


public class UILWStar_TabItem : MonoBehaviour
{
    [SerializeField]
    private int mID = 0;
    [SerializeField]
    private Transform mTransPop;
    [SerializeField]
    private Transform mSprBg;
    [SerializeField]
    private GameObject mRedPoint;
    [SerializeField]
    private GameObject mGoCheckedEffect;
    [SerializeField]
    private Vector3 mCheckScale = Vector3.zero;
    [SerializeField]
    private Vector3 mUnCheckScale = Vector3.zero;

    [SerializeField]
    private Vector3 mCheckPos = Vector3.zero;
    [SerializeField]
    private Vector3 mUnCheckPos = Vector3.zero;

    [SerializeField]
    private Vector3 mEffectOffset = Vector3.zero;

    [SerializeField]
    private UISprite mSprTxt;
    [SerializeField]
    private Vector3 mCheckLabelPos = Vector3.zero;
    [SerializeField]
    private Vector3 mUnCheckLabelPos = Vector3.zero;
    /// <summary>
    /// Stays null until InitUI, so clicks before then are ignored.
    /// </summary>
    private ITabCtrlBase mControl;

    public int ID
    {
        get { return mID; }
    }

    public void InitUI(ITabCtrlBase control)
    {
        mControl = control;
        gameObject.SetActive(true);
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    private void OnClick()
    {
        if (mControl != null)
        {
            mControl.OnSelectItem(mID);
        }
    }

    /// <summary>
    /// Only the tab whose mID matches gets the checked values. The checked effect is moved under
    /// this tab and placed at mEffectOffset, while unchecked tabs leave it where it is.
    /// </summary>
    public void RefreshUI(int tabID)
    {
        bool bCheck = tabID == mID;
        UIUtils.SetLocalScale(mSprBg, bCheck ? mCheckScale : mUnCheckScale);
        if (mTransPop != null)
        {
            mTransPop.localPosition = bCheck ? mCheckPos : mUnCheckPos;
        }
        if (mGoCheckedEffect != null && bCheck)
        {
            mGoCheckedEffect.transform.parent = transform;
            mGoCheckedEffect.transform.localPosition = mEffectOffset;
        }
        if (mSprTxt != null)
        {
             mSprTxt.cachedTransform.localPosition = bCheck ? mCheckLabelPos : mUnCheckLabelPos;
        }
    }

    public void SetTips(bool isShow)
    {
        UIUtils.SetActive(mRedPoint, isShow);
    }
}
