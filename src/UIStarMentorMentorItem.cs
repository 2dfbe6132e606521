/*
 * One ranking row, used both in the fixed slots and in the grid. InitItem stores the rank,
 * releases any earlier photo, then RefreshItem fills in the rank, invite count and name and starts
 * the asynchronous photo load. No owner callback is needed, so SetOverlappedItemCtrl is empty.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarMentor;

public class UIStarMentorMentorItem : OverlappedItemBase
{
	[SerializeField]
	private UILabel m_LblRank;

	[SerializeField]
	private UILabel m_LblName;

	[SerializeField]
	private UILabel m_LblInviteCount;

	[SerializeField]
	private Glob_UIPhoto m_Photo;

	[SerializeField]
	private PhotoType m_PhotoType;

    private CStarMentorRank m_Rank;

	public override void InitItem(object data)
	{
        m_Rank = data as CStarMentorRank;
		// Releases the old photo first, so a reused row does not keep the previous player's
		// picture.
		DestroyItem();

		RefreshItem();
	}

	public override void RefreshItem()
	{
		// Null data leaves the row's earlier labels in place.
		if (m_Rank == null)
			return;

		UIUtils.LabelShow(m_LblRank, m_Rank.m_Rank);
        UIUtils.LabelShow(m_LblInviteCount, m_Rank.m_InvitedCount);

		IStarMentorPlayer player = m_Rank.m_Player;
		if (player != null)
		{
			UIUtils.LabelShow(m_LblName, player.RoleName);
			if (m_Photo != null)
				m_Photo.LoadPhotoASync(player.RoleID, player.SexType, m_PhotoType);
		}
	}

	public override void DestroyItem()
	{
		if (m_Photo != null)
		{
			m_Photo.ReleasePhoto();
		}
	}

	public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
	{
	}
}
