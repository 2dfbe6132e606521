/*
 * Places heart-beat partner-choice markers over the other dancers on stage, hides them, and plays
 * the reveal once choices are matched. ShowSelectItem reads the room's four seats and turns each
 * other dancer's stage position into a point for the UI camera. It then hands each marker its role
 * ID and this controller, and markers call back HideSelectItem after a pick. ShowSelectEffect
 * later reads the team list from room data, animates matched pairs and may move the scene camera.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;

public class HeartBeatSelectControl : MonoBehaviour
{
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private HeartBeatSelectItem[] m_SelectBoy;
    [SerializeField]
    private HeartBeatSelectItem[] m_SelectGirl;

    /// <summary>
    /// Only runs when the current scene has a StageScene; otherwise nothing is shown. The main
    /// player is skipped, so at most three markers appear.
    /// </summary>
    public void ShowSelectItem()
    {
        if (CSceneBehaviour.Current != null)
        {
            StageScene stage = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
            if (stage != null)
            {
                // One counter indexes both arrays, so the n-th other dancer takes slot n of the
                // boy or girl array by sex. Example: with the main player in seat 1, the others in
                // seats 0, 2 and 3 get slots 0, 1 and 2. Each array needs entries up to the
                // highest slot reached.
                int boyIndex = 0;
                for (int i = 0; i < 4; ++i)
                {
                    PlayerBase dancerInfo = RoomData.GetRoomPlayerByPos(i);
                    if (dancerInfo != null)
                    {
                        if (dancerInfo.RoleAttr.RoleID != CommonLogicData.MainPlayerID)
                        {
                            if (dancerInfo != null)
                            {
                                Vector3 pos = Vector3.zero;
                                // The dancer's world position goes through the stage's screen
                                // projection, then back to a world point for m_MainCamera.
                                // Clearing z puts the marker on the UI plane.
                                pos = m_MainCamera.ScreenToWorldPoint(stage.GetTransScreenPos(dancerInfo.cachedTransform.position));
                                pos.z = 0.0f;

                                HeartBeatSelectItem selectItem = null;
                                if (dancerInfo.RoleAttr.DanceSexIsBoy)
                                {
                                    selectItem = m_SelectBoy[boyIndex];
                                }
                                else
                                {
                                    selectItem = m_SelectGirl[boyIndex];
                                }
                                boyIndex++;
                                selectItem.transform.position = pos;

                                // Only x is kept from the projection; y is pinned to -100 in the
                                // parent's local space so all markers share one row.
                                Vector3 localPos = selectItem.transform.localPosition;
                                localPos.y = -100.0f;
                                selectItem.transform.localPosition = localPos;

                                selectItem.InitSelectItem(dancerInfo.RoleAttr.RoleID, this);
                                selectItem.ShowSelectItem();
                            }
                        }
                    }
                    else
                    {
                        Debug.LogWarning("HeartBeatSelectControl ShowSelectItem, dancerInfo can not be null. maybe some one offline.");
                    }
                }
            }
        }
    }

    public void HideSelectItem()
    {
        foreach (HeartBeatSelectItem item in m_SelectGirl)
        {
            item.gameObject.SetActive(false);
        }

        foreach (HeartBeatSelectItem item in m_SelectBoy)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each team whose members chose each other gets one random value, 0 or 1, since Random.Range
    /// excludes its upper int bound. That value is sent to every member so the pair plays the same
    /// animation; members no longer in the room are skipped.
    /// </summary>
    public void ShowSelectEffect()
    {
        List<HeartBeatTeamInfo> teamList = RoomData.GetHeartBeatTeamList();
        int selectNum = 0;
        byte heartBeatTeam = 0;
        foreach (HeartBeatTeamInfo team in teamList)
        {
            if (team.m_SelectEachOther)
            {
                int randomInt = Random.Range(0, 2);
                foreach (uint roleID in team.m_TeamMember)
                {
                    PlayerBase playerInfo = RoomData.GetRoomPlayerByID(roleID);
                    if (playerInfo != null)
                    {
                        playerInfo.SendMessage("RandomSelectAni", randomInt, SendMessageOptions.DontRequireReceiver);
                    }
                }

                heartBeatTeam = team.m_HeartBeatTeam;
                selectNum++;
            }
        }

        // The camera focuses only when exactly one team matched, on that team's heart-beat camera;
        // with none or several it stays as it was.
        if (selectNum == 1 && CSceneBehaviour.Current != null)
        {
            StageScene stage = CSceneBehaviour.Current.GetComponent<StageScene>();
            if (stage != null)
            {
                SetCamera(stage.GetHeartBeatCameraTrans(heartBeatTeam));
            }
            
        }
    }

    /// <summary>
    /// A null transform clears the focus instead of focusing.
    /// </summary>
    private void SetCamera(Transform trans)
    {
        if (CSceneBehaviour.Current != null)
        {
            if (trans != null)
            {
                CSceneBehaviour.Current.CameraInFocus(trans);
            }
            else
            {
                CSceneBehaviour.Current.CameraNoFocus();
            }
        }
    }
}
