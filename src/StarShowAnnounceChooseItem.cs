/*
 * Draws one friend entry in the picker grid: name, level, fit degree or lock icon, a photo and a
 * checkmark. Clicking asks the owning StarShowAnnounceChooseCtrl through TryChange and flips the
 * checkmark only if it agrees. For the guide NPC, the item also finishes or reverts the
 * friend-choosing guide step, both when drawn and when toggled. The photo loads in a coroutine
 * started by name, so Release can stop it when the item is destroyed or disabled.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;

public class StarShowAnnounceChooseItem : OverlappedItemBase
{
    [SerializeField]
	UILabel m_LblName;

    [SerializeField]
    UILabel m_LblLevel;

    [SerializeField]
    GameObject m_GoChecked;

    [SerializeField]
    Glob_UIPhoto m_Photo;

    [SerializeField]
    Transform m_TransGuideDock;

    [SerializeField]
    DragablePanelItemShow m_ItemShow;


    [SerializeField]
    GameObject m_FitDegree;

    [SerializeField]
    UILabel m_FitDegreeVal;

    [SerializeField]
    GameObject m_StarLocked;

    /// <summary>
    /// Set by SetOverlappedItemCtrl; InitItem uses it, so the controller must be assigned before
    /// data.
    /// </summary>
    StarShowAnnounceChooseCtrl m_Ctrl;
    /// <summary>
    /// Local copy of the checked state, passed to TryChange as the state before the click.
    /// </summary>
    bool m_IsChecked;
    FriendInfo m_FriendInfo;

    public override void InitItem(object data)
    {
        m_FriendInfo = data as FriendInfo;
        if (m_FriendInfo != null)
        {
            string showName = null;
            // Redrawing the guide NPC re-syncs the guide: finished if it is already chosen,
            // otherwise reverted and pointed at this item's dock.
            if (m_FriendInfo == StarShowData.GuideNPC)
            {
                // 引导NPC
                if (m_Ctrl.IsChecked(m_FriendInfo))
                {
                    m_Ctrl.FinishGuide(StarShowGuideStep.AnnChooseFriend);
                }
                else
                {
                    StarShowData.TryRevertGuide(StarShowGuideStep.AnnChooseFriend);
                    m_Ctrl.ShowGuide(StarShowGuideStep.AnnChooseFriend, m_TransGuideDock);
                }
            }
            uint friendId = m_FriendInfo.m_nRoleID;
            // The player's own entry uses their role name; everyone else uses the friend display
            // name.
            if (friendId == CommonLogicData.MainPlayerID)
            {
                showName = CommonLogicData.MainPlayer.RoleAttr.RoleName;
            }
            else
            {
                showName = FriendData.GetFriendDisplayName(m_FriendInfo);
            }
            if (m_LblName != null)
            {
                m_LblName.text = showName;
            }
            if (m_LblLevel != null)
            {
                m_LblLevel.text = SystemTips.GetTipsContent("StarShow_ChooseLevel", null, StarShowData.GetFriendModelLevelById(friendId, m_FriendInfo.IsOnLine));
            }

            if (m_Ctrl != null)
            {
                SetCheck(m_Ctrl.IsChecked(m_FriendInfo));
            }


            // The fit block appears only for star friends. A nonzero locked degree swaps the value
            // label for the lock icon.
            UIUtils.SetActive(m_FitDegree, m_FriendInfo.m_IsStar);
            UIUtils.LabelShow(m_FitDegreeVal, m_FriendInfo.m_FitDegree.ToString());

            UIUtils.SetActive(m_StarLocked, m_FriendInfo.m_StarLockedDegree != 0);
            UIUtils.SetActive(m_FitDegreeVal, m_FriendInfo.m_StarLockedDegree == 0);


            // Started by name so StopCoroutine("SetPhoto") in Release can stop it.
            StartCoroutine("SetPhoto");
        }
    }

    public override void RefreshItem()
    {
        return;
    }

    public override void DestroyItem()
    {
        Release();
    }

    public override void SetOverlappedItemCtrl(object obj,UISimpleGrid grid)
    {
        m_Ctrl = obj as StarShowAnnounceChooseCtrl;
        if (m_Ctrl != null && m_ItemShow != null)
        {
            m_ItemShow.InitItem(m_Ctrl.TransTL, m_Ctrl.TransBR);
        }
    }

    IEnumerator SetPhoto()
    {
        if (m_FriendInfo != null && m_Photo != null)
        {
            if (m_FriendInfo == StarShowData.GuideNPC)
            {
                m_Photo.SetTex(m_Ctrl.TexGuideNPC);
                m_Photo.SetLoading(false);
            }
            else
            {
                uint friendId = m_FriendInfo.m_nRoleID;
                // The inner loader is stepped once per frame, and its yielded values are dropped,
                // so each of its steps costs one frame.
                IEnumerator itor = m_Photo.LoadPhoto(friendId, GetSexTypeById(friendId), PhotoType.Small);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
    // 获取好友的性别类型
    private Sex_Type GetSexTypeById(uint m_nFriendId)
    {
        return m_nFriendId == CommonLogicData.MainPlayerID ? CommonLogic.GetMainPlayerSexType() : FriendData.GetFrindSexType(m_nFriendId);
    }

    private void SetCheck(bool check)
    {
        m_IsChecked = check;
        if (m_GoChecked != null)
        {
            m_GoChecked.SetActive(check);
        }
    }

    void OnClick()
    {
        // The pre-click state goes to the controller, and the checkmark flips only on success.
        if (m_Ctrl != null && m_Ctrl.TryChange(m_FriendInfo, m_IsChecked))
        {
            SetCheck(!m_IsChecked);
            // After the flip, m_IsChecked is the new state: checked finishes the guide step,
            // unchecked reverts it.
            if (m_FriendInfo == StarShowData.GuideNPC)
            {
                if (m_IsChecked)
                {
                    m_Ctrl.FinishGuide(StarShowGuideStep.AnnChooseFriend);
                }
                else
                {
                    m_Ctrl.RevertGuide(StarShowGuideStep.AnnChooseFriend);
                }
            }
        }
    }

    /// <summary>
    /// Stops any pending photo load and frees the photo, so a reused or disabled item keeps no old
    /// picture.
    /// </summary>
    void Release()
    {
        StopCoroutine("SetPhoto");
        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }
    }

    void OnDisable()
    {
        Release();
    }
}
