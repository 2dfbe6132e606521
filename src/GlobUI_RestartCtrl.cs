/*
 * Draws an on-screen Restart button that ends and rebuilds the current room, then asks the server
 * to start it again. On click, a player in the Dancer role first sends an end-room message. If the
 * room has already been quit, the client returns to the lobby instead. Otherwise it sends a
 * quit-award message and runs a coroutine that reloads animations, the stage scene and the room UI
 * in a fixed order before sending the start message.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Room;

/// <summary>
/// 用于重启的控制
/// </summary>
public class GlobUI_RestartCtrl : MonoBehaviour
{
    void OnGUI()
    {
        if (GUI.Button(new Rect(550, 40, 60, 60), "Restart"))
        {
            RestartClickEvent();
        }
    }

    private void RestartClickEvent()
    {
        bool isSoloMode = false;
        if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            isSoloMode = true;
        }

        if (isSoloMode)
        {
            GameMsg_C2S_EndRoom msg = new GameMsg_C2S_EndRoom();
            msg.m_nRoomType = (byte)RoomData.RoomType;
            NetworkMgr.SendMsg(msg);
        }
        
        // If the room has already been quit, the lobby switch is requested and the restart
        // coroutine below is not started.
        if (RoomData.HasQuit)
        {
            BackToWorldData backInfo = new BackToWorldData();
            backInfo.m_strTips = RoomData.QuitTips();
            RoomData.DestroyRoom();
            SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_lobby, backInfo));
            return;
        }
        else
        {
            GameMsg_C2S_QuitMarkAward msg = new GameMsg_C2S_QuitMarkAward();
            msg.m_nRoomType = (byte) RoomData.RoomType;
            NetworkMgr.SendMsg(msg);
        }

        // Run on the shared main coroutine host, so the sequence is not tied to this component's
        // lifetime.
        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToRoomAndRestart());
    }

    private IEnumerator SwitchToRoomAndRestart()
    {
        RoomData.ResetRoom();
        RoomData.IsCreatingRoom = true;

        var itor = SwitchingControl.ShowSwitching(true, 100);
        // Each nested enumerator is stepped by hand, one frame per MoveNext, so any value it
        // yields (such as a wait object) is discarded and counts as a single frame.
        while (itor.MoveNext()) { yield return null; }


        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext()) { yield return null; }
        
        // Stage animations are cleared before room animations load, and the scene loads before
        // RoomScene is attached to the current scene object.
        AnimationLoader.ClearStageSceneAnimation();
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext()) { yield return null; }

        itor = SceneLoader.LoadStageScene(RoomData.RoomSceneName());
        while (itor.MoveNext()) { yield return null; }
        
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CurScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = UIMgr.PrepareUIAsync(UIFlag.ui_room);
        while (itor.MoveNext()) { yield return null; }

        if (CSceneBehaviour.Current != null)
        {
            // RequireReceiver makes Unity log an error if no component on the scene object handles
            // PlayerEnterScene.
            CSceneBehaviour.Current.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
        }
        RoomData.IsCreatingRoom = false;

        // When a match is already in progress, the room UI is prepared but not switched to. The
        // start message is still sent.
        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.ui_room);
            while (itor.MoveNext()) { yield return null; }
        }

        SwitchingControl.HideSwitching();

        StartGame();
    }

    private void StartGame()
    {
        GameMsg_C2S_StartRoom msg = new GameMsg_C2S_StartRoom();
        msg.m_nRoomType = (byte) RoomData.RoomType;
        NetworkMgr.SendMsg(msg);
    }
}
