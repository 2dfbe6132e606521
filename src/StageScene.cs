using System.Collections;
using UnityEngine;
using PrideLor.Client.Logic;

/// <summary>
/// The behaviour of the stage scene a match is danced in. MainLogic and UnityLogic look for it on
/// the current scene to tell whether the player is on the dance stage; HeartBeatSelectControl
/// places its pick markers over the dancers and turns the camera to the pair that picked each
/// other.
/// </summary>
public class StageScene : IScenceType
{
    [SerializeField]
    private Camera m_StageCamera;

    /// <summary>
    /// The camera spots of the heart beat pairs, indexed by HeartBeatTeam.
    /// </summary>
    [SerializeField]
    private Transform[] m_HeartBeatCameraTrans;

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        yield break;
    }

    /// <summary>
    /// Where a point of the stage shows on the screen, seen through the stage camera.
    /// </summary>
    public Vector3 GetTransScreenPos(Vector3 worldPos)
    {
        Camera cam = m_StageCamera != null ? m_StageCamera : Camera.main;
        return cam != null ? cam.WorldToScreenPoint(worldPos) : worldPos;
    }

    /// <summary>
    /// The camera spot of a heart beat pair; null when the stage has none for it.
    /// </summary>
    public Transform GetHeartBeatCameraTrans(byte team)
    {
        int index = team;
        if (m_HeartBeatCameraTrans != null && index >= 0 && index < m_HeartBeatCameraTrans.Length)
        {
            return m_HeartBeatCameraTrans[index];
        }
        return null;
    }
}
