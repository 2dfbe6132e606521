/*
 * Fills a player card's information panel from a PlayerCardInfo: medal score, constellation,
 * level, collection and fashion values, experience bar, location, signature, dance group, charm
 * and title. The constellation text and the experience bar need the local main player, so they are
 * skipped when it is missing, after an error is logged. The role and dance group IDs are kept so
 * the click handlers can forward them to m_Control. The photo is loaded as a coroutine, one step
 * at a time.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LWStar;


public class InfocardUI_Infomation : MonoBehaviour
{
	[SerializeField]
	private InfocardUI_Control     m_Control;
	
	[SerializeField]
	private UILabel				   m_PlayerConstellation;
	
	[SerializeField]
	private UILabel				   m_PlayerLev;
	
	[SerializeField]
	private UILabel				   m_PlayerLoc;
	
	[SerializeField]
	private UILabel				   m_PlayerSign;

	[SerializeField]
	private UILabel				   m_DanceGroup;
	
	[SerializeField]
	private UILabel				   m_LblScore;
	
	[SerializeField]
	private UILabel				   m_PlayerCollect;
	
	[SerializeField]
	private UILabel				   m_PlayerBrilliant;
	
	[SerializeField]
	private UILabel				   m_PlayerFashion;
	
	[SerializeField]
	private UISprite			   m_ConsIcon;
	
	[SerializeField]
	private UISprite			   m_ExpBar;
	
	[SerializeField]
	private Glob_UIPhoto           mRolePhoto;
	
	[SerializeField]
	private HornUIParam            mTitleShow;
	
	[SerializeField]
	private UILabel				   mLblCharmValue;
	
	[SerializeField]
	private UILabel				   mLblSign;
	
	[SerializeField]
	private UILabel				   mLblDefaultTitle;
	
	
	private uint m_PlayerID;
	
	private uint m_DanceGroupID;

	private uint m_CouplePairID ;
	
	/// <summary>
	/// A null info only logs and returns, leaving earlier values on the labels.
	/// </summary>
	public void InitInfo(PlayerCardInfo info)
	{
		if (null == info)
		{
			Debug.Log("Init Infomation Error: info is null");
			return;
		}
		
		m_PlayerID = info.m_nRoleID;
		
		m_LblScore.text = info.m_nMedalScore.ToString();
		
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if(mainPlayer == null)
		{
			Debug.LogError("InfocardUI_Infomation InitInfo, PlayerBase is null.Please check it.");
		}
		
		if(mainPlayer != null)
		{
			m_PlayerConstellation.text = SystemTips.GetTipsContent(mainPlayer.RoleAttr.GetConstellationByID(info.m_nConstellation));
		}
		// The sprite suffix is the constellation ID plus 2, so ID 3 gives "xingzuo_5".
		m_ConsIcon.spriteName = "xingzuo_" + (info.m_nConstellation+2).ToString();
		m_PlayerLev.text = "Lv " + info.m_nLev.ToString();
		m_PlayerCollect.text = info.m_nCollect.ToString();
		m_PlayerBrilliant.text = info.m_nBrilliant.ToString();
		m_PlayerFashion.text = info.m_FashionValue.ToString();
		
		
		if(mainPlayer != null && m_ExpBar != null)
		{
			SetExpBarLength(info.m_nExp, mainPlayer.RoleAttr.GetTotalExpByLev(info.m_nLev));
		}
		
		SetLocation(info.m_strLineName, info.m_nRoomId, info.m_nState);
		
		m_PlayerSign.text = info.m_strSign;
		// mLblSign is shown only when the signature is empty.
		UIUtils.SetActive(this.mLblSign,
			string.IsNullOrEmpty(info.m_strSign));
		
		m_DanceGroupID = info.m_nDanceGroupId;
		// A group ID of 0 means no group, so the label is blanked.
		if(m_DanceGroupID != 0)
		{
			m_DanceGroup.text = info.m_strDanceGroup;
		}
		else
		{
			m_DanceGroup.text = string.Empty;
		}

		UIUtils.LabelShow(this .mLblCharmValue, info.m_CharmValue.ToString());
		
		ShowTitle(info.m_CharmLv, info.m_nLev);
	}
	
	
	/// <summary>
	/// The bar's x scale is the clamped ratio times 90, so 300 of 600 gives 45 and a scale of (45,
	/// 5, 1). Zero exp hides the bar, and a non-positive total logs an error and uses width 0.
	/// </summary>
	private void SetExpBarLength(float exp, float totalExp)
	{
		float length = 0;
		
		m_ExpBar.gameObject.SetActive(exp != 0);
		
		if(exp == 0)
		{
			length = 0.01f;
			
			m_ExpBar.gameObject.SetActive(false);
		}
		else if(totalExp > 0)
		{
			// Exp above the level's total is clamped, so the bar never exceeds 90.
			if(exp > totalExp)
			{
				exp = totalExp;
			}
			
			length = exp/totalExp * 90f;
		}
		else
		{
			length = 0;
            Debug.LogError("InfcardUI_Infomation set expBarLength error, totalExp = " + totalExp);
		}
	
		m_ExpBar.cachedTransform.localScale = new Vector3(length, 5, 1);
	}
	
	private void SetLocation(string lineName, int room, byte state)
	{
		string roomStr = string.Empty;
		
		string state_desc = string.Empty;

		// A non-positive room number shows only the line name. A room is padded to three digits,
		// so 7 becomes "007", followed by the playing or waiting tip.
		if(room > 0)
		{
			roomStr = room.ToString("D3");

			if(state == (byte)PlayerState_Enum.Playing)
			{
				state_desc = SystemTips.GetTipsContent("All_Gaming");
			}
			else
			{
				state_desc = SystemTips.GetTipsContent("All_Waiting");
			}
		}
		
		m_PlayerLoc.text = lineName + roomStr +state_desc;
	}
	
	/// <summary>
	/// Advances the photo loader one step per frame, yielding null each time, until it finishes.
	/// With no photo widget it yields once.
	/// </summary>
	public IEnumerator SetImage(uint roleId)
	{
        if ( null != this.mRolePhoto )
        {
            IEnumerator itor = this .mRolePhoto.LoadPhoto(roleId,Sex_Type.None,PhotoType.Small) ;
            while(itor.MoveNext() )
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
	}

	public void ReleaseImage(uint roleId)
	{
		if ( null != this.mRolePhoto )
		{
			this .mRolePhoto.ReleasePhoto() ;
		}

		if(mTitleShow != null)
		{
			mTitleShow.Release();
		}
	}
	
	private void OnClickFindBtn()
	{
		m_Control.RequestFindPlayer(m_PlayerID);
	}
	
	private void OnClickDanceGroup()
	{
		// Clicks are ignored when the player has no dance group.
		if(m_DanceGroupID != 0)
		{
			m_Control.RequestShowDanceGroup(m_DanceGroupID);
		}
	}
	
	private void OnShowImageClickEvent()
	{
		UIMgr.ShowUISync(UIFlag.ui_photoscan, m_PlayerID);
	}
	
	private void OnEnable()
	{
		if(m_Control == null)
		{
			return ;
		}
	}
	
	private void OnDisable()
	{
		if(m_Control == null)
		{
			return ;
		}
	}
	
	/// <summary>
	/// The title appears only when the LWStar switch is on, the level reaches the unlock level and
	/// a title exists for the charm level. Otherwise the default title label is shown and the title
	/// widget is hidden.
	/// </summary>
	private void ShowTitle(byte charmLv, ushort level)
	{
		if(mTitleShow != null)
		{
			bool result = false;
			
			if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar) && LWStarData.UnLockLevel <= level)
			{
				uint titleID = LWStarDataMgr.GetTitleIDByCharmLv(charmLv);
				var titleInfo = TitleDataMgr.GetTitleInfoByID(titleID);
				if(titleInfo != null)
				{
					mTitleShow.ShowTitle(titleInfo.m_UIIconName, titleInfo.m_TitleEffectWidth, 1f);
					
					var titlePos = mTitleShow.TitleParentCachedPos;
					// The title parent sits half the title width plus 28 to the right, so a width
					// of 100 gives x = 78.
					titlePos.x = mTitleShow.Width / 2.0f + 28f;
					mTitleShow.UpdateTitleParentPos(titlePos);
					
					result = true;
				}
			}
			
			UIUtils.SetActive(mLblDefaultTitle, !result);
			
			if(!result)
			{
				mTitleShow.Hide();
			}
		}
	}
}
