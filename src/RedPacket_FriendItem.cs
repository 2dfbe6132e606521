/*
 * A row in the overlapped friend grid that shows a friend's display name and a check mark. The
 * check state is kept in the CheckHelper passed in through SetOverlappedItemCtrl, keyed by the
 * row's FriendInfo, so a recycled row shows the correct state after RefreshItem. Clicking the row
 * toggles that state and writes it back to the helper.
 */
using System;

using UnityEngine;

using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;

using Object = UnityEngine.Object;

public class RedPacket_FriendItem : OverlappedItemBase
{
    #region override OverlappedItemBase
    public override UIOverlappedContents OverlappedContents
    {
        get
        {
            return m_Contents;
        }
    }
    #endregion

    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private GameObject m_CheckSprite;

    [SerializeField]
    private UIOverlappedContents m_Contents;

    private CheckHelper<FriendInfo> m_CheckHelper;
    private FriendInfo m_Data;
    private bool IsCheck
    {
        get
        {
            // Reports false until SetOverlappedItemCtrl has supplied a helper.
            return m_CheckHelper != null ? m_CheckHelper.IsChecked(m_Data) : false;
        }
    }

    #region OverlappedItemBase
    public override void InitItem(object data)
    {
        m_Data = data as FriendInfo;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        UIUtils.LabelShow(m_NameLabel, m_Data != null ? FriendData.GetFriendDisplayName(m_Data) : null);
        UIUtils.SetActive(m_CheckSprite, IsCheck);
    }

    public override void DestroyItem()
    {
        m_Data = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // If ctrl is not a CheckHelper<FriendInfo>, the cast gives null. The row then still shows,
        // but its checks are never stored.
        m_CheckHelper = ctrl as CheckHelper<FriendInfo>;
    }
    #endregion

    public void OnActivate(bool isChecked)
    {
        // The sprite is set before the helper is updated, so the row shows the new state even when
        // no helper is attached.
        UIUtils.SetActive(m_CheckSprite, isChecked);
        if (m_CheckHelper != null)
        {
            m_CheckHelper.SetChecked(m_Data, isChecked);
        }
    }

    private void OnClick()
    {
        OnActivate(!IsCheck);
    }
}
