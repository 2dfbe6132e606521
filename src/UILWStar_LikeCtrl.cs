/*
 * Shows one like-type privilege. InitUI stores the privilege info and fills the shared base panel,
 * title and use count. It also sets up one tab per target type, up to the number of tab slots.
 * Player lists arrive through OnLookPrivilegeRes, are cached, and are handed to the overlapped
 * grid. Each row calls UsePrivilege with a role id, which remembers that id and sends the use
 * request. When the use reply arrives, a privilege below the party type removes the remembered
 * player from the cache and refreshes the list and the count.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_LikeCtrl : MonoBehaviour
{

    #region Field
    [SerializeField]
    private UILWStar_PrivilegeBaseCtrl mPrivilegeBaseCtrl;
    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    private UILabel mLabelTitle;

    [SerializeField]
    private UILabel mLabelSkillCount;

    [SerializeField]
    private UILWStar_PlayerTypeTab[] mTabInfoList;

    [SerializeField]
    private OverlappedGrid mOverlapGrid;
    #endregion

    #region Property

    /// <summary>
    /// List from the last look reply; the same reference goes to the grid, RemovePlayer edits it in
    /// place, and closing the panel drops it.
    /// </summary>
    private List<LWStarPlayerEntity> mCachedPlayer;

    /// <summary>
    /// Role id from the last use request; it is reset to 0 once the matching player has been
    /// removed.
    /// </summary>
    private uint mLastBeUsedPlayer = 0;

    public byte PrivilegeID
    {
        get
        {
            // Returns 0 while no privilege is set, for example after the panel is closed; rows
            // build their button text key from this value.
            return mPrivilegeInfo != null ? mPrivilegeInfo.PrivilegeID : (byte)0;
        }
    }

    protected CLWStarPrivilegeInfo mPrivilegeInfo = null;

    #endregion

    #region Public Method

    public void InitUI(CLWStarPrivilegeInfo privilegeInfo)
    {
        mPrivilegeInfo = privilegeInfo;

        // The panel is shown even when privilegeInfo is null, and in that case nothing else is
        // refreshed.
        gameObject.SetActive(true);

        if (privilegeInfo != null)
        {
            if (mPrivilegeBaseCtrl != null)
            {
                mPrivilegeBaseCtrl.InitUI(privilegeInfo, false);
            }
            UIUtils.LabelShow(mLabelTitle, privilegeInfo.Name);
            RefreshUseCount();
            //刷新Tab
            List<byte> targetTypeList = privilegeInfo.TargetTypeList;
            if (mTabInfoList != null)
            {
                // count also marks the first slot to hide: with 5 tabs and 3 target types, tabs 0
                // to 2 are initialised with indices 1 to 3, and tabs 3 and 4 are hidden.
                byte count = 0;//可展示数量统计
                int len = mTabInfoList.Length;
                for (int i = 0; i < targetTypeList.Count; i++)
                {
                    if (i < len)
                    {
                        mTabInfoList[i].Init(i + 1, targetTypeList[i], this);
                        count++;
                    }
                }
                for (int i = count; i < mTabInfoList.Length; i++)
                {
                    mTabInfoList[i].Hide();
                }
            }
        }
    }

    /// <summary>
    /// 使用能力
    /// </summary>
    /// <param name="roleID">目标ID</param>
    public void UsePrivilege(uint roleID)
    {
        if (mPrivilegeInfo != null)
        {
            // Stored before sending so the reply handler knows which player to remove; a second
            // use before the reply overwrites it.
            mLastBeUsedPlayer = roleID;
            LWStarMsgSender.SendUsePrivilege(mPrivilegeInfo.PrivilegeID, roleID);
        }
    }

    /// <summary>
    /// 请求能力展示信息回包
    /// </summary>
    public void OnLookPrivilegeRes(List<LWStarPlayerEntity> playerList)
    {
        mCachedPlayer = playerList;

        RefreshPlayerList();
    }
    
    /// <summary>
    /// 使用能力回包
    /// </summary>
    public void OnUsePrivilegeRes(GameMsgBase msg)
    {
        if (mPrivilegeInfo != null)
        {
            // Only abilities whose ID is below the party's (the like-panel ones) remove the target and refresh
            // the count; other abilities leave the list unchanged.
            if (mPrivilegeInfo.PrivilegeID < (byte)ELWStarConfigPrivilegeType.Party)
            {
                //帮他拉票/帮他加热度
                RemovePlayer();
                RefreshPlayerList();
                RefreshUseCount();
            }
        }
    }

    #endregion

    #region Private Method

    private void OnClickCloseBtn()
    {
        mPrivilegeInfo = null;
        mCachedPlayer = null;
        gameObject.SetActive(false);
    }

    private void RemovePlayer()
    {
        if (mCachedPlayer != null)
        {
            for (int i = 0; i < mCachedPlayer.Count; i++)
            {
                if (mLastBeUsedPlayer == mCachedPlayer[i].RoleID)
                {
                    // Removes only the first match and then breaks, so the loop never continues
                    // over a list that has shifted.
                    mCachedPlayer.Remove(mCachedPlayer[i]);
                    mLastBeUsedPlayer = 0;
                    break;
                }
            }
        }
    }

    private void RefreshPlayerList()
    {
        if (mOverlapGrid != null)
        {
            mOverlapGrid.RefreshGrid(mCachedPlayer, this);
        }
    }

    private void RefreshUseCount()
    {
        //刷新使用次数
        if (mPrivilegeInfo != null)
        {
            // Shows the used count from LWStarData next to the privilege's UseTimes.
            UIUtils.LabelShow(mLabelSkillCount, "LWStar_LikePanelSkillTips", LWStarData.GetPrivilegeUsedCount(mPrivilegeInfo.PrivilegeID), mPrivilegeInfo.UseTimes);
        }
    }
    #endregion


}
