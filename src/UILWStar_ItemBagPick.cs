/*
 * Lets the player prepare one outfit per session before a LWStar PK. OnShow builds one
 * ClothSelectInfo for each of m_nSession sessions, each copied from the default show, and the pre
 * and next buttons move mCurIndex between them. Saving copies the currently fitted cloths into the
 * current session's slots that already exist. The session is marked selected if LWStarData finds
 * no useless cloth among them. Start requires every session to be selected (a single session is
 * saved first), asks for confirmation, then passes the role id and one dictionary per session to
 * the callback in the data. Switching sessions reloads the fitting through a coroutine guarded by
 * mIsLoadPlayerFinished.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.LWStar;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.LWStar;

public class UILWStar_ItemBagPick : ItemBagPickOtherBase
{
    [SerializeField]
    UILabel m_LblTitle;
    [SerializeField]
    GameObject m_GoPreBtn;
    [SerializeField]
    GameObject m_GoNextBtn;
    [SerializeField]
    GameObject m_GoSaveBtn;
    [SerializeField]
    GameObject m_GoSaveEffect;
    [SerializeField]
    GameObject m_GoStartEffect;
    [SerializeField]
    UIAnchor m_AnchorC;
    [SerializeField]
    UIAnchor m_AnchorBR;
    /// <summary>
    /// 特效控件所在的Camera
    /// </summary>
    private Camera mCamera;
    /// <summary>
    /// Taken from MainCtrl.ItemCtrl in OnShow; its Fitting.CurrentFittingCloths is read when saving
    /// and overwritten when switching sessions.
    /// </summary>
    private UIItemBagPickGrid_ItemCtrl mItemCtrl;
    /// <summary>
    /// Keyed by session index from 0 to m_nSession - 1; OnShow replaces it, and saving changes its
    /// entries in place.
    /// </summary>
    private Dictionary<int, ClothSelectInfo> mSelectClothDic;
    private LWStarItemBagPickOtherData mOtherData;
    private Callback<List<Dictionary<ItemCloth_Type, uint>>> mSelectClothCallBack;
    /// <summary>
    /// Index of the session being edited; it is -1 until OnShow sets it to 0.
    /// </summary>
    private int mCurIndex = -1;
    /// <summary>
    /// 是否换装完成
    /// </summary>
    private bool mIsLoadPlayerFinished = true;

    public override void OnShow(object data)
    {
        UIUtils.SetActive(m_GoSaveEffect, false);
        UIUtils.SetActive(m_GoStartEffect, false);
        mItemCtrl = MainCtrl.ItemCtrl;
        mOtherData = (LWStarItemBagPickOtherData)data;
        //初始化数据
        mSelectClothDic = new Dictionary<int, ClothSelectInfo>();
        // With m_nSession of 3 this adds keys 0, 1 and 2, each holding its own copy of the
        // default; zero or negative sessions leave the dictionary empty.
        for (int i = 0; i < mOtherData.m_nSession; i++)
        {
            mSelectClothDic.Add(i, CreateClothSelectInfo(mOtherData.m_DefaultShow));
        }
        SetAnchorCamera();
        // The save button appears only for multiple sessions; with one session, Start does the
        // save itself.
        UIUtils.SetActive(m_GoSaveBtn, mOtherData.m_nSession > 1);
        mCurIndex = 0;
        UpdateTitle();
        UpdateBtn();
    }

    /// <summary>
    /// Copies the entries into a new dictionary so saving one session changes neither the default
    /// nor the other sessions; m_IsSelected starts false.
    /// </summary>
    private ClothSelectInfo CreateClothSelectInfo(Dictionary<ItemCloth_Type,uint> defaultShow)
    {
        ClothSelectInfo info = new ClothSelectInfo();
        info.m_SelectClothDic = new Dictionary<ItemCloth_Type, uint>();
        foreach (KeyValuePair<ItemCloth_Type, uint> kvp in defaultShow)
        {
            info.m_SelectClothDic.Add(kvp.Key, kvp.Value);
        }
        return info;
    }

    /// <summary>
    /// 选中物品时，改变保存按钮的状态
    /// </summary>
    public override void OnSelectItem()
    {
        // The effect marks that the current session has unsaved picks; saving or moving with pre
        // or next turns it off.
        UIUtils.SetActive(m_GoSaveEffect, true);
    }
    /// <summary>
    /// 发起PK
    /// </summary>
    private void OnClickStartBtn()
    {
        if (mOtherData != null)
        {
            if (mOtherData.m_nSession > 1)
            {
                int index = 0;
                // When not all sessions are ready, index is set to the first unselected session
                // found, and the OK box passes it on to GotoTargetIndex.
                if (IsAllReady(ref index))
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LWStar_ItemBagPick_MultiConfim"), StartPromote);
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LWStar_ItemBagPick_MultiConfimFaile"), GotoTargetIndex, index);
                }
            }
            else
            {
                // With one session the current fitting is saved first; if any chosen cloth is
                // useless, no confirmation is shown.
                if (IsSaveSuccess())
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LWStar_ItemBagPick_SingleConfim"), StartPromote);
                }
            }
        }
    }
    /// <summary>
    /// 保存当前准备的装扮
    /// </summary>
    private void OnClickSaveBtn()
    {
        // The result is not used here; a failed save leaves the session unselected, and IsAllReady
        // reports that later.
        IsSaveSuccess();
        UIUtils.SetActive(m_GoSaveEffect, false);
        if (mOtherData.m_nSession > 1)
        {
            int index = 0;
            // The start effect lights only once every session has been saved successfully.
            UIUtils.SetActive(m_GoStartEffect, IsAllReady(ref index));
        }
    }
    private bool IsSaveSuccess()
    {
        bool isSuccess = false;
        if (mSelectClothDic.ContainsKey(mCurIndex))
        {
            foreach (var kvp in mItemCtrl.Fitting.CurrentFittingCloths)
            {
                // Only slots present in the session's dictionary are updated, so fitted cloth
                // types that are not in the default show are ignored.
                if (mSelectClothDic[mCurIndex].m_SelectClothDic.ContainsKey(kvp.Key))
                {
                    mSelectClothDic[mCurIndex].m_SelectClothDic[kvp.Key] = kvp.Value;
                }
            }
            //当前选择的部位中有没有一个无用的
            if (!LWStarData.IsHaveUselessCloth(new List<uint>(mSelectClothDic[mCurIndex].m_SelectClothDic.Values)))
            {
                // Once set, a session stays selected; a later failed save returns false without
                // clearing the flag.
                mSelectClothDic[mCurIndex].m_IsSelected = true;
                isSuccess = true;
            }
        }
        return isSuccess;
    }
    /// <summary>
    /// PK开始推进
    /// </summary>
    private void StartPromote()
    {
        if (mOtherData != null && mOtherData.mSelectClothCallBack != null)
        {
            // Passes the per-session dictionaries themselves, as collected by SwitchData2Dic, not
            // copies of them.
            mOtherData.mSelectClothCallBack(mOtherData.m_nRoleId, SwitchData2Dic());
        }
    }
    private void GotoTargetIndex(object o)
    {
        // The argument comes from the OK tips box and must be a boxed int session index.
        int index = (int)o;
        mCurIndex = index;
        UpdateTitle();
        UpdateDress();
        UpdateBtn();
    }

    /// <summary>
    /// index is left unchanged when all sessions are ready or the dictionary is null; a null
    /// dictionary counts as not ready.
    /// </summary>
    private bool IsAllReady(ref int index)
    {
        bool isAllReady = true;
        if (mSelectClothDic != null)
        {
            foreach (var kvp in mSelectClothDic)
            {
                if (!kvp.Value.m_IsSelected)
                {
                    isAllReady = false;
                    index = kvp.Key;
                    break;
                }
            }
        }
        else
        {
            isAllReady = false;
        }
        return isAllReady;
    }
    /// <summary>
    /// 将字典数据转成字典数组
    /// </summary>
    /// <returns></returns>
    private List<Dictionary<ItemCloth_Type, uint>> SwitchData2Dic()
    {
        List<Dictionary<ItemCloth_Type, uint>> data = new List<Dictionary<ItemCloth_Type, uint>>();
        if (mSelectClothDic != null)
        {
            foreach (var kvp in mSelectClothDic)
            {
                data.Add(kvp.Value.m_SelectClothDic);
            }
        }
        return data;
    }
    private void OnClickPreBtn()
    {
        if (mIsLoadPlayerFinished)
        {
            // Clamped at the first session; the title, dress and buttons are refreshed even if the
            // index did not move.
            if (mCurIndex > 0)
            {
                mCurIndex--;
            }
            UIUtils.SetActive(m_GoSaveEffect, false);
            UpdateTitle();
            UpdateDress();
            UpdateBtn();
        }
    }
    private void OnClickNextBtn()
    {
        if (mIsLoadPlayerFinished)
        {
            if (mOtherData != null && mCurIndex < mOtherData.m_nSession - 1)
            {
                mCurIndex++;
            }
            UIUtils.SetActive(m_GoSaveEffect, false);
            UpdateTitle();
            UpdateDress();
            UpdateBtn();
        }
    }
    private void UpdateDress()
    {
        // Started by name so that OnDisable can stop it by the same name.
        StartCoroutine("RefreshPickGrid");
    }
    private IEnumerator RefreshPickGrid()
    {
        // Waits while another refresh holds the flag, then takes the flag before rebuilding the
        // grid.
        while (!mIsLoadPlayerFinished)
        {
            yield return null;
        }
        mIsLoadPlayerFinished = false;
        // Advances the item control's refresh one step per frame for the session chosen at this
        // point.
        IEnumerator itor = mItemCtrl.RefreshPickGrid(mSelectClothDic[mCurIndex].m_SelectClothDic, OnFinishRefreshPickGrid);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The fitting data is set only after the grid refresh completes; the flag is then released
        // so pre and next respond again.
        SetFittingData(mCurIndex);
        mIsLoadPlayerFinished = true;
    }
    private Coroutine mRefreshPickGridCor;
    private void SetFittingData(int selectIndex)
    {
        // Sets every existing fitting slot to 0, then writes only this session's nonzero cloths,
        // so no cloth from the previous session stays in a slot this session leaves empty.
        mItemCtrl.ResetShow();
        ResetDicData(mItemCtrl.Fitting.CurrentFittingCloths);
        foreach (var kvp in mSelectClothDic[selectIndex].m_SelectClothDic)
        {
            if (kvp.Value != 0)
            {
                mItemCtrl.Fitting.CurrentFittingCloths[kvp.Key] = kvp.Value;
            }
        }
    }

    private void ResetDicData(Dictionary<ItemCloth_Type, uint> dic)
    {
        if (dic != null)
        {
            // Copies the keys to a list first, so the dictionary is not changed while its own key
            // collection is being enumerated.
            List<ItemCloth_Type> list = new List<ItemCloth_Type>(dic.Keys);
            for (int i = 0; i < list.Count; i++)
            {
                dic[list[i]] = 0;
            }
        }
    }
    private void UpdateBtn()
    {
        UIUtils.SetActive(m_GoPreBtn, mCurIndex != 0);
        // With one session both pre and next are hidden; with three sessions, index 1 shows both.
        UIUtils.SetActive(m_GoNextBtn, mCurIndex != mOtherData.m_nSession - 1);
    }
    private void UpdateTitle()
    {
        // If the title list is shorter than the session count, the previous title stays in place.
        if (mOtherData != null && mOtherData.m_listTitles.Count > mCurIndex)
        {
            UIUtils.LabelShow(m_LblTitle, "LWStar_ItemBagPick_Title", mOtherData.m_listTitles[mCurIndex]);
        }
    }
    private void OnFinishRefreshPickGrid()
    {
        mRefreshPickGridCor = null;
    }
    private void SetAnchorCamera()
    {
        if (mCamera != null)
        {
            return;
        }
        if (mItemCtrl == null)
        {
            Debug.LogError(gameObject.name + "'s parent can't be null");
            return;
        }
        // The anchors are bound to the camera on the item control's child of this name; once a
        // camera is found, later calls return early.
        Transform camTrans = mItemCtrl.transform.FindChild("2_SecondUI");
        if (camTrans == null)
        {
            Debug.LogError("mItemCtrl does't has child named '2_SecondUI'");
            return;
        }
        mCamera = camTrans.GetComponent<Camera>();
        if (mCamera == null)
        {
            Debug.LogError("Can't find child");
        }
        else
        {
            if (m_AnchorC != null)
            {
                m_AnchorC.uiCamera = mCamera;
            }
            if (m_AnchorBR != null)
            {
                m_AnchorBR.uiCamera = mCamera;
            }
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Stopping the coroutine mid-refresh would leave the flag false, so it is reset here to
        // keep pre and next usable when the panel is shown again.
        StopCoroutine("RefreshPickGrid");
        mIsLoadPlayerFinished = true;
    }
    //一个专门保存选中数据的类
    class ClothSelectInfo
    {
        /// <summary>
        /// Set by a successful save; IsAllReady requires it on every session.
        /// </summary>
        public bool m_IsSelected;
        public Dictionary<ItemCloth_Type, uint> m_SelectClothDic;
    }
}
