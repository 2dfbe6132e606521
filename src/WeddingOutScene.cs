/*
 * Places characters in the outdoor wedding scene. The main player goes to the origin facing 180
 * degrees, and every other cached wedding player goes to its stored position and orientation; each
 * is lifted 0.01 on y. Awake points the scene camera's spring control at the main player.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.Wedding;

public class WeddingOutScene : IWeddingOutScene
{
    CSceneCamera m_SceneCamera;
	// Use this for initialization
	void Awake ()
    {
        if (CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
            PlayerBase main = CommonLogicData.MainPlayer;
            if (m_SceneCamera != null && main != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = main.cachedTransform;
            }
        }
	}
    public void PlayerEnterScene(bool bNewStyle)
    {
        List<PlayerBase> weddingPlayerCache = MyWeddingRoomData.m_WeddingPlayer;
        foreach (PlayerBase player in weddingPlayerCache)
        {
            Transform playerTran = player.cachedTransform;
            Vector3 position;
            float orient;
            // For example, a player stored at (5,0,3) with orient 90 lands at (5,0.01,3), turned
            // 90 degrees about the vertical axis.
            if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
            {
                position = new Vector3(0,0.01f,0);
                orient = 180;
            }
            else
            {
                position = player.RoleAttr.RolePosition;
                position.y += 0.01f;
                orient = player.RoleAttr.RoleOrient;
            }

            playerTran.position = position;
            playerTran.rotation = Quaternion.Euler(Vector3.up * orient);
            if (bNewStyle)
            {
                player.CurrentStyle = PlayerStyleType.WeddingOut;
            }
        }
    }
    public override void NewPlayerEnter(WeddingRoomPlayer playerData, PlayerBase player)
    {
        // A late joiner always goes to the origin facing 180 and gets the WeddingOut style, with
        // no bNewStyle check.
        if (player != null && playerData != null)
        {
            Transform playerTran = player.cachedTransform;
            Vector3 position = new Vector3(0, 0.01f, 0);
            float orient = 180;

            playerTran.position = position;
            playerTran.rotation = Quaternion.Euler(Vector3.up * orient);
            player.CurrentStyle = PlayerStyleType.WeddingOut;
        }
    }
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // Placement is synchronous; the single yield only lets the caller's coroutine see one
        // frame pass.
        PlayerEnterScene(bNewStyle);
        yield return null;
    }
}
