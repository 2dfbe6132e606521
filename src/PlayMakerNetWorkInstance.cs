/*
 * A component placed next to a PlayMakerFSM. It makes sure a PlayMakerSenceManger object with a
 * PlayMakerNetWorkManger exists, and when OnSeverBroadcast is called it sends itself to the server
 * with the current amusement room ID.
 */
using System;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Amusement;
using HutongGames.PlayMaker;
using UnityEngine;

[AddComponentMenu("PlayMaker/PlayMakerNetWorkInstance %&N")]
[RequireComponent(typeof(PlayMakerFSM)),ExecuteInEditMode]
public class PlayMakerNetWorkInstance : PlayMakerNetWorkData
{
    ///FSM登记事件
    public string m_MainEvent = "SeverBroadcast";
    //远端FSM的实例
    private PlayMakerFSM m_Fsm;
    public PlayMakerFSM FsmData
    {
        get { return m_Fsm; }
    }

    private void Start()
    {
        // Only the first instance to start creates the manager object; later instances find it by
        // name.
        if (GameObject.Find("PlayMakerSenceManger") == null)
        {
            GameObject newSence = new GameObject("PlayMakerSenceManger");
            newSence.AddComponent<PlayMakerNetWorkManger>();
        }
        m_Fsm = GetComponent<PlayMakerFSM>();
    }

    public void OnSeverBroadcast()
    {
        this.Room_id = (Int32)AmusementData.m_RoomId;
        GameMsg_C2S_PlayMakerSync msg = new GameMsg_C2S_PlayMakerSync();
        msg.m_PlayMakerData = this;
        NetworkMgr.SendMsg(msg);
    }
}
