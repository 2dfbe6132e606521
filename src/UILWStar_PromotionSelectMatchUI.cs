/*
 * Opponent picker: shows the candidate players in a grid, keeps the role id last reported by a
 * card, and on challenge passes it to the selected callback before closing. Closing runs the close
 * callback and clears the selection and the callback.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.LWStar;
using System.Collections.Generic;
using UnityEngine;

public class UILWStar_PromotionSelectMatchUI : MonoBehaviour
{
    [SerializeField]
    OverlappedGrid mOverLapGrid;

    uint mRoleId;
    Callback<uint> mSelectedCallback;
    Callback mCloseCallback;

    public void InitUI(List<LWStarPlayerEntitySub> playerList, Callback<uint> callback, Callback closeCallback)
    {
        this.gameObject.SetActive(true);
        mSelectedCallback = callback;
        mCloseCallback = closeCallback;
        if (mOverLapGrid != null && playerList != null)
        {
            mOverLapGrid.RefreshGrid(playerList, this, null);
        }
    }

    public void SelectChallengePlayer(uint roleId)
    {
        mRoleId = roleId;
    }

    void OnClickCloseBtn()
    {
        if (mCloseCallback != null)
        {
            mCloseCallback();
        }

        mSelectedCallback = null;
        mRoleId = 0;
        this.gameObject.SetActive(false);
    }

    void OnClickChallengeBtn()
    {
        // A role id of 0 means nothing is selected, so a toast is shown and the panel stays open.
        if (mRoleId == 0u)
        {
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LWStar_ChallengeRoleIdNotExit"));
            return;
        }

        if (mSelectedCallback != null)
        {
            mSelectedCallback(mRoleId);
        }

        // Closing after a challenge also runs the close callback, which in the promotion flow
        // reopens the select panel.
        OnClickCloseBtn();
    }
}
