/*
 * Fills the round result panel of a catwalk battle. CatWalkPKUI_RoundResult matches the two scores
 * in a round score message to the left and right players held in CatWalkBattleData. It passes each
 * score, with its win flag and its player and group info, to a CatWalkPKResultNode. The node
 * writes the labels, starts the head icon and loads the group badge texture asynchronously.
 * ReleasePKResult releases the badge textures that both nodes requested.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Tips;

public class CatWalkPKResultItem
{
	public uint m_nLeaderID;
	public bool m_isBoy;
	public string m_strLeaderName;
	public string m_strDanceGroupName;
	public uint m_nDanceGroupID;
	public int m_nDanceGroupScore;
	public int m_nTempoScore;
	public int m_nClothScore;
	public int m_nViewerScore;
	public int m_nRoundScore;
}

public class CatWalkPKResultInfo
{
	public CatWalkPKResultItem m_leftItem;
	public CatWalkPKResultItem m_rightItem;
}

[Serializable]
public class CatWalkPKResultNode
{
	[SerializeField]
	UILabel m_txtLeaderName;
	[SerializeField]
	HeadIconTexture m_HeadIcon;
	[SerializeField]
	UILabel m_txtDanceGroupName;
	[SerializeField]
	UITexture m_picDanceGroupIcon;
	[SerializeField]
	UILabel m_txtDanceGroupScore;
	[SerializeField]
	UILabel m_txtTempoScore;
	[SerializeField]
	UILabel m_txtClothScore;
	[SerializeField]
	UILabel m_txtPraiseScore;
	[SerializeField]
	UILabel m_txtRoundScore;
	[SerializeField]
	GameObject m_objWinIcon;

    [SerializeField]
    GameObject m_LoadingTexture;

	/// <summary>
	/// Key of the badge texture requested by the last InitResultNode; it is set to null on release,
	/// so ReleaseNode releases each load at most once.
	/// </summary>
	string m_strGroupIcon;
	
	public void InitResultNode(TShowRoundScore resultItem, bool isWin, CatWalkBattlePlayerInfo playerInfo, CatWalkBattleGroupInfo groupInfo)
	{
		m_txtLeaderName.text = playerInfo.m_strName;
		m_HeadIcon.InitHeadIcon(playerInfo.m_nRoleID, playerInfo.m_isBoy);
		
		m_txtDanceGroupName.text = groupInfo.m_strName;
		
		// The badge key is built from the badge number, e.g. badge 3 gives t_tuan_3.
		m_strGroupIcon = StringUtil.Concat("t_tuan_",groupInfo.m_nBadge.ToString());
		IconLoader.LoadTextureAsync(m_strGroupIcon, LoadIconFinish);
		
		m_txtDanceGroupScore.text = groupInfo.m_nCurRoundScore.ToString();
		m_txtTempoScore.text = resultItem.m_nBeatScore.ToString();
		// The percent score is divided by 100 before display, e.g. 8550 becomes 85.5 and shows as
		// 85.5%.
		float matchScorePercent = (float)playerInfo.m_ClothGroup.m_nPercentScore / 100f;
		m_txtClothScore.text = StringUtil.Concat(matchScorePercent.ToString(), "%");
		m_txtPraiseScore.text = resultItem.m_nPraiseScore.ToString();
		m_txtRoundScore.text = resultItem.m_nTotalScore.ToString();
		
		if (isWin)
		{
			m_objWinIcon.SetActive(true);
		}
		else
		{
			m_objWinIcon.SetActive(false);
		}
	}
	
	public void ReleaseNode()
	{
		if (!string.IsNullOrEmpty(m_strGroupIcon))
		{
			// Passes the same callback that was given to LoadTextureAsync, so this release pairs
			// with that load.
			IconLoader.ReleaseTexture(m_strGroupIcon, LoadIconFinish);
			m_strGroupIcon = null;
		}
	}
	
	void LoadIconFinish(string strIcon)
	{
		var texture = IconLoader.GetTexture(strIcon);
		if (texture != null)
		{
			m_picDanceGroupIcon.mainTexture = texture;
		}
		else
		{
			UnityEngine.Debug.LogError(StringUtil.Concat("CatWalkPKResultNode LoadIconFinish,there is no texture: ", strIcon));
		}
		// The loading placeholder is hidden even when no texture was found.
		EnableLoadingTexture(false);
	}

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }
}

public class CatWalkPKUI_RoundResult : MonoBehaviour
{
	[SerializeField]
	private CatWalkPKResultNode m_leftNode;
	[SerializeField]
	private CatWalkPKResultNode m_rightNode;
	
	public void ShowPKResult(GameMsg_S2C_TShow_NotifyRoundScore roundScore)
	{
		if (roundScore == null)
		{
			UnityEngine.Debug.LogError("CatWalkPKUI_Result ShowPKResult, roundScore can not be null. must get in 5 second");
			this.gameObject.SetActive(false);
			return ;
		}

		// scoreA is not tied to a side; its role ID decides whether A is left or right. The other
		// side gets the negated win flag, so exactly one node shows the win icon.
		if (roundScore.m_scoreA.m_nRoleID == CatWalkBattleData.LeftPlayerID)
		{
			bool bLeftWin = (roundScore.m_nWinGroupID == CatWalkBattleData.LeftDanceGroupInfo.m_nID);
			m_leftNode.InitResultNode(roundScore.m_scoreA, bLeftWin, CatWalkBattleData.LeftPlayerInfo, CatWalkBattleData.LeftDanceGroupInfo);
			m_rightNode.InitResultNode(roundScore.m_scoreB, !bLeftWin, CatWalkBattleData.RightPlayerInfo, CatWalkBattleData.RightDanceGroupInfo);
		}
		else
		{
			bool bRightWin = (roundScore.m_nWinGroupID == CatWalkBattleData.RightDanceGroupInfo.m_nID);
			m_leftNode.InitResultNode(roundScore.m_scoreB, !bRightWin, CatWalkBattleData.LeftPlayerInfo, CatWalkBattleData.LeftDanceGroupInfo);
			m_rightNode.InitResultNode(roundScore.m_scoreA, bRightWin, CatWalkBattleData.RightPlayerInfo, CatWalkBattleData.RightDanceGroupInfo);
		}
	}
	
	public void ReleasePKResult()
	{
		m_leftNode.ReleaseNode();
		m_rightNode.ReleaseNode();
	}
}
