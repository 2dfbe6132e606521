/*
 * Sets up the guide scene with two dancers, the NPC and the main player. Awake caches the scene
 * behaviour's stand groups and dance effects and sets the play vsync value; Start fixes the
 * camera. PlayerEnterScene uses the stand group for two dancers. It puts the NPC at point 0 and
 * the main player at point 1 with z forced to -1. It parents effects 0 and 1 to their
 * camera-facing pivots and sets the Guide style. OnDestroy unparents every effect.
 */
using System.Security;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class GuideScene : IScenceType
{
    private int m_DancerCount;
    /// <summary>
    /// Stage slot per dancer, where -1 means unassigned; PlayerEnterScene fills entries 0 and 1.
    /// </summary>
    private int[] m_DancerStagePos;
    private CSceneBehaviour m_SceneBehaviour;
    private IStandPlayerPosition[] m_StandPlayerPosition;
    private PlayMakerFSM[] m_DanceEffects;	

    private void Awake()
    {
        // Two dancers select stand group index 1, because the group is read at m_DancerCount - 1.
        m_DancerCount = 2;
        m_DancerStagePos = new int[] { -1, -1, -1, -1 }; ;
        m_SceneBehaviour = GetComponent<CSceneBehaviour>();
        m_StandPlayerPosition = m_SceneBehaviour.StandPlayerPosition;
        m_DanceEffects = m_SceneBehaviour.DanceEffect;
		GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_PLAY_VSYNC;
    }

    private void Start()
    {
        m_SceneBehaviour.CameraFixed(true);
    }

    private void _LocateEffect(PlayerBase dancerPlayer,int nIndex)
    {
        // Indices outside the effect array are ignored; the effect is placed at the pivot's local
        // origin so it follows the player.
        if (nIndex >= 0 && nIndex < m_DanceEffects.Length)
        {
            PlayMakerFSM goEffect = m_DanceEffects[nIndex];
            if (goEffect != null)
            {
                goEffect.transform.parent = dancerPlayer.RolePivot.PivotLookCamera;
                goEffect.transform.localPosition = Vector3.zero;
            }
        }
    }

    private void _ClearEffect()
    {
        int nLen = m_DanceEffects.Length;
        for (int i = 0; i < nLen; i++)
        {
            PlayMakerFSM goEffect = m_DanceEffects[i];
            if (goEffect != null)
            {
                // Moves each effect back to the scene root, away from the player pivots.
                goEffect.transform.parent = null;
            }
        }
    }

    public void PlayerEnterScene(bool bNewStyle)
    {   
        IStandPlayerPosition oStandPosition = m_StandPlayerPosition[m_DancerCount - 1];
   
        PlayerBase player1 = CommonLogicData.NpcPlayer;
        if (player1 != null)
        {
            m_DancerStagePos[0] = 0;
            player1.cachedTransform.position = oStandPosition.PlayerPosition[0].position;
            _LocateEffect(player1, 0);
            player1.CurrentStyle = PlayerStyleType.Guide;
        }

        PlayerBase player2 = CommonLogicData.MainPlayer;
        if (player2 != null)
        {
            m_DancerStagePos[1] = 1;
            Vector3 vec = oStandPosition.PlayerPosition[1].position;
           
            _LocateEffect(player2, 1);

            // Only the main player's z is overridden, while x and y come from point 1; neither
            // player's rotation is changed.
            vec.z = -1f;
            player2.cachedTransform.position = vec;
            player2.CurrentStyle = PlayerStyleType.Guide;            
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _ClearEffect();
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerEnterScene(bNewStyle);

        yield return null;
    }
}
