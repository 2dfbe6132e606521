/*
 * Provides a popup of actions on another player: view info card, add friend, or add to blacklist.
 * Init stores the player as a FriendInfo, disables the add buttons that no longer apply, and moves
 * the popup next to the clicked row. Every action button sends its request and then closes the
 * popup, which clears the stored player.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;

public class UILWStar_PlayerOption : MonoBehaviour 
{
    [SerializeField] private UIImageButton mBtnViewCard;
    [SerializeField] private UIImageButton mBtnAddFriend;
    [SerializeField] private UIImageButton mBtnAddBlack;
    [SerializeField] private Transform mOptionParentTran;

    [SerializeField]
    private Vector3 mShiftVec3 = Vector3.zero;

    private FriendInfo mFriendInfo;

    public void Init(uint roleId, string roleName, byte sex, Transform targetTransf)
    {
        gameObject.SetActive(true);
        mFriendInfo = new FriendInfo();
        mFriendInfo.m_nRoleID = roleId;
        mFriendInfo.m_strRoleName = roleName;
        mFriendInfo.m_nSex = sex;

        // 按钮状态
        UIUtils.SetButtonEnable(mBtnAddFriend, !FriendData.IsInFriendList(roleId));
        // Each add button is disabled when the player is already in that list.
        UIUtils.SetButtonEnable(mBtnAddBlack, !FriendData.IsInBlackList(roleId));

        SetPosition(targetTransf);
    }

    #region 设置位置
    /// <summary>
    /// Falls back to a child named "OptionList" when no parent was assigned. The list's parent
    /// moves to the target's x and y and keeps its own z, and the list is then offset locally.
    /// </summary>
    private void SetPosition(Transform targetTransf)
    {
        if (mOptionParentTran == null )
        {
            var optionTran = transform.FindChild("OptionList");
            mOptionParentTran = optionTran;
        }

        if (mOptionParentTran != null)
        {
            Vector3 vec3 = Vector3.zero;
            vec3.x = targetTransf.position.x;
            vec3.y = targetTransf.position.y;
            vec3.z =  mOptionParentTran.parent.position.z;
            mOptionParentTran.parent.transform.position = vec3;
        }
        // A zero offset is treated as unset and replaced by (40, 70, 0), so a zero offset cannot
        // be configured.
        if (mShiftVec3 == Vector3.zero)
            mShiftVec3 = new Vector3(40, 70, 0);

        mOptionParentTran.localPosition = mShiftVec3;

    }
    #endregion 

    #region 事件处理
    /// <summary>
    /// 查看按钮
    /// </summary>
    private void OnClickViewBtn()
    {
        if(mFriendInfo != null)
        {
            // The player's own card is not opened. A toast tip is shown instead.
            if (CommonLogicData.IsMainPlayer(mFriendInfo.m_nRoleID))
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LWStar_CheckCardTips"));
            }
            else
            {
                MainLogic.RequestViewInfocard(mFriendInfo.m_nRoleID);
            }
        }

        OnClickCloseBtn();
    }

    /// <summary>
    /// 添加好友按钮
    /// </summary>
    private void OnClickAddFriendBtn()
    {
        if(mFriendInfo != null)
        {
            MainLogic.RequestAddFriend(mFriendInfo);
        }

        OnClickCloseBtn();
    }
    /// <summary>
    /// 添加黑名单按钮
    /// </summary>
    private void OnClickAddBlackBtn()
    {
        if (mFriendInfo != null)
        {
            MainLogic.RequestForbidFriend(mFriendInfo);
        }

        OnClickCloseBtn();
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        mFriendInfo = null;

        gameObject.SetActive(false);
    }
    #endregion
}
