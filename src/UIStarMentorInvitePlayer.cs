/*
 * One row in the invite grid. InitItem loads the photo, name and sex marker for an
 * IStarMentorPlayer, then RefreshItem asks the owning UIStarMentorInvite, supplied through
 * SetOverlappedItemCtrl, whether this player is selected. A click reports the toggled state back
 * to the owner, which holds the single selection.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.StarMentor;

public class UIStarMentorInvitePlayer : OverlappedItemBase
{
	[SerializeField]
	private Glob_UIPhoto m_Photo;

	[SerializeField]
	private UILabel m_LblName;

	[SerializeField]
	private PhotoType m_PhotoType;

	[SerializeField]
	private GameObject m_GoCheck;

	[SerializeField]
	private GameObject[] m_SexGoArr;

	private UIStarMentorInvite m_MainCtrl;

	private IStarMentorPlayer m_Player;

	private bool m_IsChecked;
	/// <summary>
	/// The setter keeps the checkmark object in step with the flag.
	/// </summary>
	private bool IsChecked
	{
		get
		{
			return m_IsChecked;
		}
		set
		{
			UIUtils.SetActive(m_GoCheck, value);
			m_IsChecked = value;
		}
	}

	public override void InitItem(object data)
	{
		m_Player = data as IStarMentorPlayer;

		if (m_Player != null)
		{
			if (m_Photo != null)
			{
				//释放头像
				m_Photo.ReleasePhoto();
				//加载头像
				m_Photo.LoadPhotoASync(m_Player.RoleID, m_Player.SexType, m_PhotoType);
			}

			UIUtils.LabelShow(m_LblName, m_Player.RoleName);

			int i = 0;
			int max = m_SexGoArr != null ? m_SexGoArr.Length : 0;
			for (; i < max; i++)
			{
				// Only the marker whose index equals SexType's integer is shown. For example,
				// SexType 1 shows element 1 and hides the rest.
				UIUtils.SetActive(m_SexGoArr[i], i == (int)m_Player.SexType);
			}
		}

		RefreshItem();
	}

	public override void RefreshItem()
	{
		//刷新状态
		IsChecked = m_MainCtrl != null ? m_MainCtrl.IsChecked(m_Player) : false;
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
		m_MainCtrl = ctrl as UIStarMentorInvite;
	}

	private void OnClick()
	{
		if (m_MainCtrl != null)
		{
			// Sends the opposite of the current mark, so a click toggles the row.
			m_MainCtrl.OnCheckPlayer(m_Player, !IsChecked);
		}
	}
}
