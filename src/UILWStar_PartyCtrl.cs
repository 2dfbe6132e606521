/*
 * Shows the confirmation panel for opening a party-type privilege. InitUI stores the privilege and
 * shows the panel. The open button builds a cost list from the privilege's consumed items and
 * picks a duration by privilege type. It then shows a yes/no tip, and the yes callback sends the
 * use request for the main player. Closing clears the stored privilege, so a confirmation that
 * arrives after the panel closes sends nothing.
 */
using UnityEngine;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Tips;
using System;
using PrideLor.Client.Data.LWStar;

public class UILWStar_PartyCtrl : MonoBehaviour
{
    #region 变量
    [SerializeField] private UILWStar_PrivilegeBaseCtrl mPrivilegeBaseCtrl;
    [SerializeField] private UILabel mLabelTitle;
    #endregion 
    #region 属性
    protected CLWStarPrivilegeInfo mPrivilegeInfo;
    #endregion

    #region 初始化
    public void InitUI(CLWStarPrivilegeInfo privilegeInfo)
    {
        mPrivilegeInfo = privilegeInfo;
        gameObject.SetActive(true);

        // Passes false to the shared base control, whereas the party view panel passes true for
        // the same call.
        mPrivilegeBaseCtrl.InitUI(privilegeInfo, false);
        UIUtils.LabelShow(mLabelTitle, privilegeInfo.Name);
    }
    #endregion

    /// <summary>
    /// Hiding goes through the close path, so the stored privilege is cleared as well.
    /// </summary>
    public void HideUI()
    {
        OnClickCloseBtn();
    }

    #region 事件处理
    /// <summary>
    /// 打开按钮
    /// </summary>
    private void OnClickOpenBtn()
    {
        if (mPrivilegeInfo != null)
        {
            var strBuilder = new StringBuilder();
            if (mPrivilegeInfo.Consumes != null && mPrivilegeInfo.Consumes.Count > 0)
            {
                CItemInfo item = null;
                // Each consumed item found in the item table is appended as a yellow NGUI color
                // run, name*count. Items are separated by "、" whenever the index is not the first.
                // Unknown item IDs are skipped.
                for (var i = 0; i < mPrivilegeInfo.Consumes.Count; i++)
                {
                    item = StaticData.ItemDataMgr.GetByID(mPrivilegeInfo.Consumes[i].ItemId);
                    if (item != null)
                    {
                        if (i != 0)
                            strBuilder.Append("、");

                        strBuilder.Append("[FFFF00]");
                        strBuilder.Append(item.m_strName);
                        strBuilder.Append("*");
                        strBuilder.Append(mPrivilegeInfo.Consumes[i].Count);
                        strBuilder.Append("[-]");
                    }
                }
            }

            // The configured duration is in seconds, and the tip shows it as TotalMinutes. For
            // example, 1800 seconds becomes 30. Privilege IDs other than party, music and steps
            // show zero.
            TimeSpan time = TimeSpan.Zero;
            if (mPrivilegeInfo.PrivilegeID == (byte)PrideLor.Client.Common.ELWStarConfigPrivilegeType.Party)
            {
                time = new TimeSpan(0, 0, (int) LWStarData.sPartyDuration);

            }else if (mPrivilegeInfo.PrivilegeID == (byte)PrideLor.Client.Common.ELWStarConfigPrivilegeType.Music)
            {
                time = new TimeSpan(0, 0, (int)LWStarData.sMusicDuration);

            }else if (mPrivilegeInfo.PrivilegeID == (byte)PrideLor.Client.Common.ELWStarConfigPrivilegeType.Steps)
            {
                time = new TimeSpan(0, 0, (int)LWStarData.sDanceDuration);
            }

            // The tip text key is built from the privilege ID. It receives the cost string and the
            // minute count as arguments.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LWStar_Privilege_" + mPrivilegeInfo.PrivilegeID,
                 strBuilder.ToString(), time.TotalMinutes), YseCallBack);
        }
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        mPrivilegeInfo = null;

        gameObject.SetActive(false);
    }
    #region 弹出提示框对应的方法
    /// <summary>
    /// Sends the use request only while the panel still holds a privilege, targeting the main
    /// player's own role ID.
    /// </summary>
    private void YseCallBack()
    {
        if (mPrivilegeInfo != null)
        {
            LWStarMsgSender.SendUsePrivilege(mPrivilegeInfo.PrivilegeID, CommonLogicData.MainPlayerID);
        }
    }
    #endregion 
    #endregion
}
