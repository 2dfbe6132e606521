/*
 * Places studio players at stand positions and switches the studio backdrop texture. Awake reads
 * the stand positions from the current scene behaviour and the backdrop list for the current
 * studio type. The positioning methods put each player from StudioData at the transform chosen by
 * its seat byte, then scale it by sex through ChangeSize. The curtain methods step through
 * mListBgInfo in a loop. ChangeCurtain records the new ID and starts UpdateCurtain, which loads
 * the new texture, sets it as the scene renderer's main texture and releases the old one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Common;

public class StudioScene : IStudioScene
{
	private IStandPlayerPosition[] m_StandPlayerPosition;
	private CStudioOperation m_StudioOperation;
	private StudioType m_StudioType;
	private ushort m_CurCurtain;
	private List<CStudioBGInfo>	mListBgInfo;

	public StudioScene()
	{
		
	}

	void Awake()
	{
		// All fields stay unset when there is no current scene behaviour. The curtain methods read
		// mListBgInfo, which is filled only here or in ToSequenceCurtain.
		SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
		if (sceneBehaviour != null)
		{
			m_StandPlayerPosition = sceneBehaviour.StandPlayerPosition;
			m_StudioOperation = GetComponent<CStudioOperation>();
            m_StudioType = StudioData.m_StudioType;
            mListBgInfo = StaticData.StudioInfoMgr.GetThemeListBGInfo(m_StudioType);
		}
	}
	public void PlayerEnterScene(bool bNewStyle)
	{
        // Cached room players are created before the player table is read. Each entry is then
        // placed at its seat and, when bNewStyle is set, switched to the studio style before the
        // saved curtain is applied.
        StudioData.CreateCacheRoomPlayer();
		Dictionary<uint, StudioPlayerInfo> dictStudioPlayer = StudioData.GetStudioPlayers();
		foreach (StudioPlayerInfo playerInfo in dictStudioPlayer.Values)
		{
			PlayerBase player = playerInfo.m_Player;

            ChangePosition(playerInfo.m_Position, playerInfo.m_Player);
			if (player != null && bNewStyle)
			{
				player.CurrentStyle = PlayerStyleType.Studio;
			}
		}
        ChangeCurtain(StudioData.m_StudioType, StudioData.m_StudioCurtainID);
	}
    
    public override void PlayGroupActionPostion()
    {
        Dictionary<uint, StudioPlayerInfo> dictStudioPlayer = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo playerInfo in dictStudioPlayer.Values)
        {
            PlayerBase player = playerInfo.m_Player;
            if (player != null)
            {
                // For group actions every player moves to the origin on x and z and keeps its
                // height, so all of them act from one spot.
                player.transform.position = new Vector3(0, player.transform.position.y, 0);
                ChangeSize(player);
            }
        }
    }

    public override void ResetPlayerPostion()
    {
        Dictionary<uint, StudioPlayerInfo> dictStudioPlayer = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo playerInfo in dictStudioPlayer.Values)
        {
            ChangePosition(playerInfo.m_Position, playerInfo.m_Player);
        }
    }

	public override void NewPlayerEnter(StudioPlayerInfo info, bool bNewStyle)
	{
		if (info != null)
		{
			ChangePosition(info.m_Position, info.m_Player);
			if (info.m_Player != null && bNewStyle)
			{
				info.m_Player.CurrentStyle = PlayerStyleType.Studio;
			}
		}
	}

	public override void ChangePosition(byte nPos, PlayerBase player)
	{
		if (player != null)
		{
			Transform posTransform = GetPosTransForm(nPos);
			if (posTransform != null)
			{
                Vector3 tempPos = posTransform.position;
                // Only the seat's x and y are used, with z forced to 0; the seat's rotation is
                // copied as is.
                tempPos.z = 0;
                player.cachedTransform.position = tempPos;
                player.cachedTransform.rotation = posTransform.rotation;
                ChangeSize(player);
			}
			else
			{
				// A seat with no transform parks the player at (1000, 1000, 1000).
				player.cachedTransform.position = new Vector3(1000, 1000, 1000);
			}
		}
	}

    private void ChangeSize(PlayerBase player)
    {
        Sex_Type tempSex = StudioData.GetPlayerSexType(player);
        if (tempSex == Sex_Type.Male)
        {
            // Male players get a 1.058 body scale, and every other sex type gets 1.0.
            player.InitBodySize(1.058f);
        }
        else
        {
            player.InitBodySize(1.0f);
        }
    }

	public override void ToSequenceCurtain(StudioType studioType)
	{
        int sum = mListBgInfo.Count;
        // With a single backdrop there is nothing to cycle.
        if (sum==1)
        {
            return;
        }
        ushort curIndex = GetIndex(m_CurCurtain);

        // A new studio type reloads the list and starts from its first backdrop. Otherwise the
        // index moves one on and wraps: with 3 backdrops, index 2 goes back to 0.
        if (studioType != m_StudioType)
        {
            m_StudioType = studioType;
            mListBgInfo = StaticData.StudioInfoMgr.GetThemeListBGInfo(m_StudioType);
            curIndex = 0;
        }
        else
        {
            curIndex++;
            if (curIndex >= sum)
            {
                curIndex = 0;
            }
        }
        ChangeCurtain(studioType, (byte)mListBgInfo[curIndex].m_nBGID);
	}

    /// <summary>
    /// Uses the same wrap as ToSequenceCurtain but changes nothing, and returns 0 when there is
    /// only one backdrop.
    /// </summary>
    public override ushort GetNextCurtainID()
    {
        int sum = mListBgInfo.Count;
        if (sum == 1)
        {
            return 0;
        }
        ushort curIndex = GetIndex(m_CurCurtain);
        curIndex++;
        if (curIndex >= sum)
        {
            curIndex = 0;
        }
        return (ushort)mListBgInfo[curIndex].m_nBGID;
    }

    /// <summary>
    /// Returns the list position whose m_nBGID equals the given ID. If several match it returns the
    /// last match, and if none matches it returns 0.
    /// </summary>
    private ushort GetIndex(ushort curIndex)
    {
        ushort index = 0;
        for (byte i = 0;i < mListBgInfo.Count;i++)
        {
            if (mListBgInfo[i].m_nBGID == curIndex)
            {
                index = i;
            }
        }
        return index;
    }

	public override void ChangeCurtain(StudioType studioType, ushort curtainID)
	{
        // Nothing changes when the ID is already current or the new ID has no texture name.
        // m_CurCurtain is updated only once a texture name is known.
        if (curtainID != m_CurCurtain)
        {
            string newTexture = string.Empty;
            string oldTexture = string.Empty;
            CStudioBGInfo bgInfo = StaticData.StudioInfoMgr.GetStudioBGByID(curtainID);
            if (bgInfo != null)
            {
                newTexture = bgInfo.m_strTexture;
            }
            bgInfo = StaticData.StudioInfoMgr.GetStudioBGByID(m_CurCurtain);
            if (bgInfo != null)
            {
                oldTexture = bgInfo.m_strTexture;
            }

            if (newTexture.Length > 0)
            {
                m_CurCurtain = curtainID;
                StartCoroutine(UpdateCurtain(newTexture,oldTexture));
            }
        }
	}

	private IEnumerator UpdateCurtain(string newTexture, string oldTexture)
	{
		// Loading is skipped when both IDs use the same texture or there is no scene renderer. The
		// old texture is released only after the new one has been set.
		if (newTexture != oldTexture
			&& m_StudioOperation != null && m_StudioOperation.SceneRenderer != null)
		{
			IEnumerator itor = UIWndLoader.LoadTexture(newTexture);
			while (itor.MoveNext())
			{
				yield return null;
			}

			Texture tex = UIWndLoader.GetTexture(newTexture);
			if (tex != null)
			{
				m_StudioOperation.SceneRenderer.material.SetTexture("_MainTex", tex);
			}
			if (oldTexture.Length > 0)
			{
				UIWndLoader.ReleaseTexture(oldTexture);
			}
		}
	}

	private Transform GetPosTransForm(byte nPos)
	{
		// Seats come from the second stand-position set; a byte out of range gives null.
		if (nPos >= 0 && nPos < m_StandPlayerPosition[1].PlayerPosition.Length)
		{
			return m_StandPlayerPosition[1].PlayerPosition[nPos];
		}
		return null;
	}
	
	/// <summary>
	/// Coroutine form of PlayerEnterScene; all the work is done before the first yield.
	/// </summary>
	public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
	{
		PlayerEnterScene(bNewStyle);
		yield return null;
	}
}
