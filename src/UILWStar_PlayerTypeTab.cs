/*
 * Provides one player-type tab in the like view. Init sets the tab's label from a tip key built
 * from its ID. The tab at index 1 starts checked and requests its data directly. Any later check
 * sends a view request for the owning control's privilege and this tab's ID.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.LWStar;

public class UILWStar_PlayerTypeTab : MonoBehaviour
{
    #region 变量
    [SerializeField]
    private UICheckboxExtern mCheckBoxExtern;
    [SerializeField]
    private UILabel mLabel;


    public int mTabID;
    #endregion

    private UILWStar_LikeCtrl mLikeCtrl;

    #region 初始化
    public void Init(int index, int tabID, UILWStar_LikeCtrl ctrl)
    {
        mTabID = tabID;
        mLikeCtrl = ctrl;

        UIUtils.SetActive(mCheckBoxExtern, true);
        UIUtils.LabelShow(mLabel, SystemTips.GetTipsContent("LWStar_LikeTab_" + tabID));

        if (index == 1)
        {
            if (mCheckBoxExtern != null)
            {
                // Checked without sending the change message, so OnCheckBtn does not fire. The
                // request is sent explicitly below.
                mCheckBoxExtern.CheckedWithoutSendMsg = true;
            }
            LWStarMsgSender.SendViewPrivilegeReq(mLikeCtrl.PrivilegeID, (byte)mTabID);
        }
    }
    #endregion

    public void Hide()
    {
        UIUtils.SetActive(mCheckBoxExtern, false);
    }

    #region 事件处理
    /// <summary>
    /// Unchecking sends nothing. A request goes out only when the tab becomes checked.
    /// </summary>
    private void OnCheckBtn(bool isCheck)
    {
        if (isCheck && mLikeCtrl != null)
        {
            LWStarMsgSender.SendViewPrivilegeReq(mLikeCtrl.PrivilegeID, (byte)mTabID);
        }
    }
    #endregion
}
