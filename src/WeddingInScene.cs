/*
 * Drives the indoor wedding scene. Each guest's character is moved onto the stand point for their
 * role, an NPC minister is supplied if no player fills that role, the main player is hidden, a
 * bless-value-dependent effect is spawned, and then the wedding starts. IEPlayerEnterScene runs
 * all of this as a coroutine, stepping each nested enumerator one frame per step. Once the effect
 * exists, Update keeps it on the ground midway between groom and bride, and OnDestroy makes the
 * main player visible again.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using UnityEngine;
using PrideLor.Client.Logic.Wedding;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.GeneEffect;
using HutongGames.PlayMaker;

public class WeddingInScene :IScenceType
{
    WeddingSceneBehaviour m_Scene;
	// Use this for initialization
	void Awake ()
    {
        // The scene behaviour on the same object supplies every stand transform and the subtitle
        // state machine used below.
        m_Scene = GetComponent<WeddingSceneBehaviour>();
	}
    // Update is called once per frame
    void Update()
    {
        // Stays idle until LoadWeddingSceneEffect has set all three transforms, so a missing
        // effect asset simply means no tracking.
        if (m_WeddingEffectTransform != null && m_Scene != null && m_groomTransform != null && m_brideTransform != null)
        {
            // The midpoint is flattened to the ground: a groom at (2,1,0) and a bride at (4,1,2)
            // give (3,0,1).
            Vector3 effectPosition = 0.5f * (m_groomTransform.position + m_brideTransform.position);
            effectPosition.y = 0;
            m_WeddingEffectTransform.position = effectPosition;
        }
    }
    
    Transform m_WeddingEffectTransform = null;
    Transform m_groomTransform = null;
    Transform m_brideTransform = null;
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerBase main = CommonLogicData.MainPlayer;
        if (main != null)
        {
            main.IsToShow = true;
        }
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        IEnumerator itor = null;
        WeddingRoomPlayer ministerPlayer = null;
        string groomName = string.Empty;
        string brideName = string.Empty;

        bool bHasBestMan = false;
        bool bHasBridesMaid = false;

        int audiencePosIndex = 0;
        List<WeddingRoomPlayer> playerList = MyWeddingRoomData.m_GuestList;
        // This first pass only records whether a best man or bridesmaid is present, so audience
        // slots 0 and 1 can be held for them whatever order the guest list has.
        foreach (WeddingRoomPlayer wPlayer in playerList)
        {
            if (wPlayer.m_PlayerType == (byte)WeddingPlayerType.BestMan)
            {
                bHasBestMan = true;
            }
            else if (wPlayer.m_PlayerType == (byte)WeddingPlayerType.BridesMaid)
            {
                bHasBridesMaid = true;
            }
        }

        foreach (WeddingRoomPlayer player in playerList)
        {
            PlayerBase newPlayer = (PlayerBase)player.m_Player;
            if (newPlayer != null)
            {
                Transform standTran = null;

                if (player.m_PlayerType == (byte)WeddingPlayerType.Bride)
                {
                    standTran = m_Scene.StandBridePlayer;
                    brideName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (byte)WeddingPlayerType.Groom)
                {
                    standTran = m_Scene.StandGroomPlayer;
                    groomName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (byte)WeddingPlayerType.Minister)
                {
                    standTran = m_Scene.StandMinisterPlayer;
                    ministerPlayer = player;
                }
                else if (player.m_PlayerType == (byte)WeddingPlayerType.BestMan)
                {
                    standTran = m_Scene.StandAudiencePlayer[0];
                }
                else if (player.m_PlayerType == (byte)WeddingPlayerType.BridesMaid)
                {
                    standTran = m_Scene.StandAudiencePlayer[1];
                }
                else if (player.m_PlayerType == (byte)WeddingPlayerType.Guest)
                {
                    // Skips the slots held for the best man (0) and the bridesmaid (1). With a
                    // best man but no bridesmaid, the first guest moves from 0 to slot 1 and the
                    // next takes slot 2. Guests beyond the last slot get no stand and are not
                    // placed.
                    if (bHasBestMan && audiencePosIndex == 0)
                    {
                        audiencePosIndex++;
                    }
                    if (bHasBridesMaid && audiencePosIndex == 1)
                    {
                        audiencePosIndex++;
                    }
                    if (audiencePosIndex < m_Scene.StandAudiencePlayer.Length)
                    {
                        standTran = m_Scene.StandAudiencePlayer[audiencePosIndex];
                        audiencePosIndex++;
                    }
                }

                if (bNewStyle)
                {
                    newPlayer.CurrentStyle = PlayerStyleType.WeddingIn;
                }

                // Each player with a stand is replaced onto that stand object and then destroyed,
                // in that order; players without a stand skip both steps.
                if (standTran != null)
                {
                    standTran.gameObject.SetActive(true);
                    
                    itor = MyWeddingRoomData.ReplacePlayer(player, standTran.gameObject, PhysicsType.Player);
                    // The inner enumerator is stepped by hand, one frame per step, and whatever it
                    // yields is not passed on to the coroutine runner.
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = MyWeddingRoomData.DestroyPlayer(player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // With no minister among the guests, an NPC minister is created and placed the same way,
        // using its own physics type.
        if (ministerPlayer == null)
        {
            m_Scene.StandMinisterPlayer.gameObject.SetActive(true);
            
            ministerPlayer = MyWeddingRoomData.CreateNPCMinister();
            itor = MyWeddingRoomData.ReplacePlayer(ministerPlayer, m_Scene.StandMinisterPlayer.gameObject, PhysicsType.NPCMinister);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = MyWeddingRoomData.DestroyPlayer(ministerPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Only after every stand is filled are the out-scene players destroyed and the main player
        // hidden; OnDestroy shows the main player again.
        MyWeddingRoomData.DestroyWeddingOutPlayer();
        PlayerBase main = CommonLogicData.MainPlayer;
        if (main != null)
        {
            main.IsToShow = false;
        }
        // The effect is loaded before names, subtitles and StartWedding, so Update can track the
        // couple from the start.
        itor = LoadWeddingSceneEffect();
        while (itor.MoveNext())
        {
            yield return null;
        }
 
        m_Scene.SetNames(groomName, brideName);

        SetWeddingSubTitles(m_Scene.NameFSM);

        m_Scene.StartWedding();
    }
    void OnWeddingEndEvent()
    {
        CapturePhoto();
    }

    void CapturePhoto()
    {
        PhotoCaptureControl.AutoPhoto();
    }

    void SetWeddingSubTitles(PlayMakerFSM fsm)
    {
        // A null state machine leaves the subtitles unset. Otherwise the font is applied to the
        // machine's whole root object, and variables t1 to t9 each receive the matching
        // Wedding_Subtitle tip text.
        if (fsm != null)
        {
            GlobalFunc.SetFont(fsm.transform.root.gameObject);
            FsmString subTitleStr = fsm.FsmVariables.GetFsmString("t1");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_1");

            subTitleStr = fsm.FsmVariables.GetFsmString("t2");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_2");

            subTitleStr = fsm.FsmVariables.GetFsmString("t3");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_3");

            subTitleStr = fsm.FsmVariables.GetFsmString("t4");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_4");

            subTitleStr = fsm.FsmVariables.GetFsmString("t5");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_5");

            subTitleStr = fsm.FsmVariables.GetFsmString("t6");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_6");

            subTitleStr = fsm.FsmVariables.GetFsmString("t7");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_7");

            subTitleStr = fsm.FsmVariables.GetFsmString("t8");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_8");

            subTitleStr = fsm.FsmVariables.GetFsmString("t9");
            subTitleStr.Value = SystemTips.GetTipsContent("Wedding_Subtitle_9");
        }
    }

    IEnumerator LoadWeddingSceneEffect()
    {
        // The effect is chosen from the room's bless value; if there is no matching info or no
        // loaded asset, nothing is spawned.
        CWeddingSceneEffectInfo info = EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(MyWeddingRoomData.m_nBlessValue);
        if (info != null)
        {
            IEnumerator itor = EffectLoader.LoadEffectSync(info.m_EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject effectAsset = EffectLoader.GetEffectSource(info.m_EffectName);
            if (effectAsset != null)
            {
                GameObject m_WeddingEffect = (GameObject)Object.Instantiate(effectAsset);
                m_WeddingEffectTransform = m_WeddingEffect.transform;
                if (m_Scene != null)
                {
                    // Tracks the root bone from each stand's PlayerBone rather than the stand
                    // transform itself.
                    m_groomTransform = m_Scene.StandGroomPlayer.GetComponent<PlayerBone>().m_RootBone;
                    m_brideTransform = m_Scene.StandBridePlayer.GetComponent<PlayerBone>().m_RootBone;
                }
                // The instance is also stored in MyWeddingRoomData, so it is reachable beyond this
                // component.
                MyWeddingRoomData.m_WeddingEffect = m_WeddingEffect;
                
                Vector3 scale = Vector3.one;
                scale = CommonFunc.GetRootScale(m_WeddingEffect);
                int count = m_WeddingEffect.transform.childCount;
                // Only direct children with a ParticleSystem somewhere below them get the root
                // scale; other children keep their own.
                for (int i = 0; i < count; ++i)
                {
                    //把效果下的所有粒子缩放比例都设置
                    Transform t = m_WeddingEffect.transform.GetChild(i);
                    if (t != null && t.GetComponentsInChildren<ParticleSystem>().Length > 0)
                    {
                        t.localScale = scale;
                    }
                }
                m_WeddingEffect.transform.localPosition = Vector3.zero;


                CommonFunc.SetLayer(m_WeddingEffect, GameLayer.Scene, true);
            }
        }
    }
}
