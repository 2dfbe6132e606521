using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// The catwalk PK stage's scene (ScenceType.CatWalkPK), which asks the server for the fight data of
/// the current round, the first time as the player enters, and plays each round as the show stage
/// (LWStarPKScene) does: it puts the round's two players on the stage, tells the server it has
/// loaded and, once the server starts the round, sets the PK window's round switch going; after the
/// switch the two walk their four parts, then the window shows the round's result, and once it
/// hides the scene asks for the next round, or has the window show the end's result when the fight
/// has its winner. The catwalk PK screens release it on leaving, and the emoticon panel shows over
/// its two players through its camera.
/// </summary>
public class CatWalkScene : ICatWalkScene
{
    /// <summary>
    /// How long a walk part lasts.
    /// </summary>
    private const float WalkPartTime = 3f;

    private bool mIsRoundSwitching = false;
    private bool mIsWaittingRoundResult = false;
    private PlayerBase mLeftPlayer = null;
    private PlayerBase mRightPlayer = null;
    private Camera mMainCamera = null;
    private Transform mTransfHide = null;
    private GameObject mPrefabBoyObj = null;
    private GameObject mPrefabGirlObj = null;

    public PlayerBase LeftPlayer
    {
        get { return mLeftPlayer; }
    }

    public PlayerBase RightPlayer
    {
        get { return mRightPlayer; }
    }

    public Camera MainCamera
    {
        get { return mMainCamera; }
    }

    void Start()
    {
        CatWalkSceneBehaviour sceneObject = this.transform.GetComponent<CatWalkSceneBehaviour>();
        if (sceneObject != null)
        {
            mMainCamera = sceneObject.MainCamera;
            mTransfHide = sceneObject.TransHide;
            mPrefabBoyObj = sceneObject.ObjBoy;
            mPrefabGirlObj = sceneObject.ObjGirl;
        }
        else
        {
            Debug.LogError("CatWalkScene Start, CatWalkSceneBehaviour can not be null. ");
        }

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, OnMsgRequestFightDataRes);
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        SendGetNextRoundInfo(true);
        yield break;
    }

    public override void SendGetNextRoundInfo(bool isEnterScene)
    {
        GameMsg_C2S_TShow_RequestFightData msg = new GameMsg_C2S_TShow_RequestFightData();
        msg.m_nRequestRound = CatWalkBattleData.RoundCount;
        NetworkMgr.SendMsg(msg);
    }

    public override void OnReleaseScene()
    {
        base.OnReleaseScene();
        StopAllCoroutines();
        DestroyAllPlayer();
    }

    private void OnMsgRequestFightDataRes(GameMsgBase msg)
    {
        StartCoroutine(StartCatWalk());
    }

    /// <summary>
    /// The round switch begins once the server has started the round (IsAllPlayerLoadFinish); each
    /// walk part that ends after it lets the scores of that part show (CatWalkBattleData.MovePart).
    /// </summary>
    private IEnumerator StartCatWalk()
    {
        CatWalkBattleData.MovePart = 0;
        IEnumerator itor = CreateCurRoundPlayer();
        while (itor.MoveNext()) { yield return null; }

        NetworkMgr.SendMsg(new GameMsg_C2S_TShow_SyncLoading() { m_nLoadingPercent = 100 });
        while (!CatWalkBattleData.IsAllPlayerLoadFinish)
        {
            yield return null;
        }

        mIsRoundSwitching = true;
        Messenger.Broadcast("CATWALK_ROUNDSWITCH_BEGIN");
        while (mIsRoundSwitching)
        {
            yield return null;
        }

        while (CatWalkBattleData.MovePart < 4)
        {
            yield return new WaitForSeconds(WalkPartTime);
            CatWalkBattleData.MovePart += 1;
        }

        Messenger.Broadcast("CATWALK_PK_RESULT");
        Messenger.Broadcast("CATWALK_PK_ROUND_RESULT_SHOW");
        mIsWaittingRoundResult = true;
        while (mIsWaittingRoundResult)
        {
            yield return null;
        }

        if (CatWalkBattleData.HasResult)
        {
            Messenger.Broadcast("CATWALK_PK_ALL_END");
        }
        else
        {
            SendGetNextRoundInfo(false);
        }
    }

    private void OnMessengerRoundSwitchEnd()
    {
        mIsRoundSwitching = false;
    }

    private void OnMessengerHideRoundResult()
    {
        mIsWaittingRoundResult = false;
    }

    override protected void OnEnable()
    {
        base.OnEnable();
        Messenger.AddListener("CATWALK_ROUNDSWITCH_END", OnMessengerRoundSwitchEnd);
        Messenger.AddListener("CATWALK_PK_ROUND_RESULT_HIDE", OnMessengerHideRoundResult);
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("CATWALK_ROUNDSWITCH_END", OnMessengerRoundSwitchEnd);
        Messenger.RemoveListener("CATWALK_PK_ROUND_RESULT_HIDE", OnMessengerHideRoundResult);
    }

    /// <summary>
    /// Waits a frame first, so the catwalk logic has put the round's players into
    /// CatWalkBattleData.
    /// </summary>
    private IEnumerator CreateCurRoundPlayer()
    {
        yield return null;
        DestroyAllPlayer();

        IEnumerator itor = CreateDefaultPlayer(CatWalkBattleData.LeftPlayerInfo, true);
        while (itor.MoveNext()) { yield return null; }

        itor = CreateDefaultPlayer(CatWalkBattleData.RightPlayerInfo, false);
        while (itor.MoveNext()) { yield return null; }
    }

    private void DestroyAllPlayer()
    {
        PlayerBase gtPlayer = null;
        if (mLeftPlayer != null)
        {
            gtPlayer = mLeftPlayer;
            mLeftPlayer = null;
            gtPlayer.DestroyPlayerImmediate();
        }
        if (mRightPlayer != null)
        {
            gtPlayer = mRightPlayer;
            mRightPlayer = null;
            gtPlayer.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// The player goes on a copy of the scene's boy or girl model (on a bare object where the
    /// scene has none) and waits at the hide point.
    /// </summary>
    private IEnumerator CreateDefaultPlayer(CatWalkBattlePlayerInfo gtBattlePlayerInfo, bool bLeft)
    {
        PlayerBase tempPlayer = null;
        if (gtBattlePlayerInfo != null && CommonLogicData.UnityLogic != null)
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = gtBattlePlayerInfo.m_nRoleID;
            attr.m_strRoleName = gtBattlePlayerInfo.m_strName;
            attr.m_bIsBoy = gtBattlePlayerInfo.m_isBoy;

            GameObject prefab = attr.m_bIsBoy ? mPrefabBoyObj : mPrefabGirlObj;
            GameObject obj = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject();
            obj.SetActive(true);
            obj.name = bLeft ? "CatWalkLeftPlayer" : "CatWalkRightPlayer";

            tempPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(obj, attr, true, null, null, false);
            tempPlayer.RoleBody = obj;
            if (bLeft)
            {
                mLeftPlayer = tempPlayer;
            }
            else
            {
                mRightPlayer = tempPlayer;
            }
        }

        if (tempPlayer != null)
        {
            IEnumerator itor = tempPlayer.CreatePhysics(false);
            while (itor.MoveNext()) { yield return null; }

            if (mTransfHide != null)
            {
                tempPlayer.transform.position = mTransfHide.position;
            }
        }
        else
        {
            yield return null;
        }
    }
}
