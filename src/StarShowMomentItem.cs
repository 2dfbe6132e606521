/*
 * Renders one friend card in the moment grid. InitItem stores the FriendInfo, and RefreshInfo
 * fills the labels and markers by combining it with the StarShowFriendInfo that StarShowData
 * returns for the same role id. Each refresh collapses the detail view back to the brief one and
 * restarts a coroutine that loads the big photo. The controller set through SetOverlappedItemCtrl
 * receives clicks on the card. DestroyItem, which also runs from OnDisable, stops the photo load
 * and releases the photo.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;

public class StarShowMomentItem : OverlappedItemBase
{
	#region inspector field
	[SerializeField]
	private UILabel[] m_LblNames;
	[SerializeField]
	private UILabel[] m_LblLevel;
	[SerializeField]
	private UILabel m_LblOnline;
	[SerializeField]
	private UILabel m_LblSexual;
	[SerializeField]
	private UILabel m_LblPrivity;
	[SerializeField]
	private UILabel m_LblRelationshop;
	[SerializeField]
	private GameObject m_GoBrief;
	[SerializeField]
	private GameObject m_GoDetail;
	[SerializeField]
	private GameObject m_GoReceive;
	[SerializeField]
	private GameObject m_GoHasInvited;
	[SerializeField]
	private GameObject m_InCommunity;
	[SerializeField]
	private Glob_UIPhoto m_Photo;
	[SerializeField]
	private GameObject m_FitDegree;
	[SerializeField]
	private UILabel m_FitDegreeVal;
	[SerializeField]
	private GameObject m_StarLocked;
	#endregion
	/// <summary>
	/// OnClick dereferences this field, so the grid must set it through SetOverlappedItemCtrl
	/// before the card can be clicked.
	/// </summary>
	private StarShowMomentCtrl m_Ctrl;
	/// <summary>
	/// Friend shown on this card. While it is null, RefreshInfo leaves every widget as it was.
	/// </summary>
	private FriendInfo m_Info;
	
	public override void InitItem (object data)
	{
		// Any argument that is not a FriendInfo leaves m_Info null, so the card is not filled.
		m_Info = data as FriendInfo;	
		RefreshInfo();
	}

	public override void RefreshItem ()
	{
		RefreshInfo();
	}

	public override void DestroyItem ()
	{
		// Stopping by name reaches the load because RefreshInfo starts the coroutine with its
		// string name.
		StopCoroutine("LoadPhoto");
		if (m_Photo != null)
		{
			m_Photo.ReleasePhoto();	
		}
	}
	
	public override void SetOverlappedItemCtrl (object ctrl, UISimpleGrid grid)
	{
		m_Ctrl = ctrl as StarShowMomentCtrl;
	}
	
	private void RefreshInfo()
	{
		if (m_Info != null)
		{
			StarShowFriendInfo _StarShowFriendInfo = StarShowData.GetStarShowFriendInfoById(m_Info.m_nRoleID);
			RefreshFriendBaseInfo(m_Info, _StarShowFriendInfo);		
			if (m_GoDetail != null)
			{
				m_GoDetail.SetActive(false);	
			}
			// The receive marker takes priority: the invited marker shows only when receiving is
			// not possible. A friend who can be received from and is also invited shows only the
			// receive marker.
			bool _CanReceive = StarShowData.GetStarShowFriendCanReceiveById (m_Info.m_nRoleID);
			bool _HasInvited =  StarShowData.GetStarShowFriendHasInvitedById (m_Info.m_nRoleID, null);
			if (m_GoReceive != null)
			{
				m_GoReceive.SetActive(_CanReceive);
			}		
			if (m_GoHasInvited)
			{
				m_GoHasInvited.SetActive(!_CanReceive && _HasInvited);
			}
			
			RefreshStarShowFriendInfo(_StarShowFriendInfo);	
			// The coroutine is stopped before it is started, so a refresh replaces any load still
			// running rather than running a second one.
			StopCoroutine("LoadPhoto");
			StartCoroutine("LoadPhoto");	
		}		
	}
	
	private IEnumerator LoadPhoto()
	{
		if (m_Info != null && m_Photo != null)
		{
			// Steps the photo loader's enumerator by hand, yielding one frame per step, so the
			// load runs inside this item's coroutine and stops with it.
			var itor = m_Photo.LoadPhoto(m_Info.m_nRoleID, (Sex_Type)m_Info.m_nSex, PhotoType.Big);
			while (itor.MoveNext())
			{
				yield return 0;
			}
		}
	}

	private void RefreshFriendBaseInfo(FriendInfo info, StarShowFriendInfo m_friendInfo)
	{
		if (info != null)
		{
			string _Display = null;
			UILabel _Lbl = null;
			int _LoopCnt  = 0;
			if (m_LblNames != null)
			{	
				// The same display name goes into every name label, and null entries in the array
				// are skipped.
				_Display = PrideLor.Client.Logic.Friend.FriendData.GetFriendDisplayName(info.m_nRoleID, info.m_strRoleName);
				for (_LoopCnt = 0; _LoopCnt < m_LblNames.Length; ++_LoopCnt)
				{
					_Lbl = m_LblNames[_LoopCnt];
					if (_Lbl != null)
					{
						_Lbl.text = _Display;
					}
				}
			}
			
			if (m_LblLevel != null)
			{
				// The level text depends on the online state and is copied into every level label.
				_Display = StarShowData.GetFriendModelLevelById(info.m_nRoleID, info.IsOnLine);
				for (_LoopCnt = 0; _LoopCnt < m_LblLevel.Length; ++_LoopCnt)
				{
					_Lbl = m_LblLevel[_LoopCnt];
					if (_Lbl != null)
					{
						_Lbl.text = _Display;
					}
				}	
			}
			
			if (m_LblSexual != null)
			{
				m_LblSexual.text = SystemTips.GetTipsContent("Sex_Type_" + (Sex_Type)info.m_nSex);
			}
			
			if (m_LblOnline != null)
			{
				_Display = info.IsOnLine ? SystemTips.GetTipsContent("StarShow_MementOnline") : GetOffLineStr(info.m_nOfflineTime);
				m_LblOnline.text = _Display;
			}
            // Without a star show record the community marker is hidden.
            bool bMement = m_friendInfo != null ? m_friendInfo.m_IsMement : false;
			
			if (m_InCommunity != null)
			{
				m_InCommunity.SetActive(bMement);
			}

			// fit degree
			UIUtils.SetActive(m_FitDegree, m_Info.m_IsStar);

			// The value label and the lock marker exclude each other: a nonzero locked degree
			// shows the lock and hides the value.
			UIUtils.LabelShow(m_FitDegreeVal, m_Info.m_FitDegree.ToString());
			UIUtils.SetActive(m_StarLocked, m_Info.m_StarLockedDegree != 0);
			UIUtils.SetActive(m_FitDegreeVal, (m_Info.m_StarLockedDegree == 0));
		}
		// Runs even when info is null, so the brief view is the one shown after every refresh.
		ShowDetail(false);
	}
	
	private string GetOffLineStr(uint time)
	{
		string _Result = null;
		// Elapsed time is the current time in seconds minus the stored offline time.
		GameTime _Time = new GameTime(CommonFunc.ConvertDateTimeToSecond(System.DateTime.Now) - time);
		if (_Time != null)
		{
			// More than 7 days shows the capped tip. From 1 to 7 days shows the day count followed
			// by the All_Day tip, so Day 3 gives "3" plus that tip. Under a day uses GameTime's
			// own text. The offline tip is then put in front of the result.
			if (_Time.Day > 7)
			{
				_Result = SystemTips.GetTipsContent ("StarShow_OfflineMax");
			}
			else if (_Time.Day > 0)
			{
				_Result = _Time.Day.ToString() + SystemTips.GetTipsContent("All_Day");
			}
			else
			{
				_Result = _Time.ToString();
			}
		}
        return SystemTips.GetTipsContent("StarShow_MementOffline") + _Result;
	}
	
	private void OnClickDetail()
	{
		ShowDetail (true);
	}

	private void OnClickBack()
	{
		ShowDetail (false);
	}

	private void OnClick()
	{
		m_Ctrl.OnCheckFriend(transform, m_Info);
	}

	private void ShowDetail(bool show)
	{
		if (m_GoBrief != null)
		{
			m_GoBrief.SetActive(!show);
		}
		if (m_GoDetail != null)
		{
			m_GoDetail.SetActive(show);
		}
	}
	
	private void RefreshStarShowFriendInfo (StarShowFriendInfo info)
	{
		// Without a star show record the card shows zero privity and the normal-friend label.
		int _Privity = 0;
		bool _IsMoment = false;
		if (info != null)
		{
			_Privity = info.m_nPrivity;
			_IsMoment = info.m_IsMement;
		}
		if (m_LblPrivity != null)
		{
			m_LblPrivity.text = _Privity.ToString();
		}
		if (m_LblRelationshop != null)
		{
			m_LblRelationshop.text = SystemTips.GetTipsContent(_IsMoment ? "StarShow_MomentFriend" : "StarShow_NormalFriend");
		}
	}
	
	private void OnDisable()
	{
		DestroyItem();
	}
}
