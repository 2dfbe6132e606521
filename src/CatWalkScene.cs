using System.Collections;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// Missing from the first commit and written from its users (UnityLogic adds it for
/// ScenceType.CatWalkPK; the catwalk PK screens release it on leaving): the catwalk PK stage's
/// scene, which asks the server for the fight data of the current round, the first time as the
/// player enters.
/// </summary>
public class CatWalkScene : ICatWalkScene
{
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
}
