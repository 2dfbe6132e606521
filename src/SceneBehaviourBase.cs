using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

/// <summary>
/// The root of a loaded scene: its camera, the places players stand on, the things players use
/// (by index) and the scene events (by id), and the behaviours of the kind of scene it is now.
/// </summary>
public abstract class SceneBehaviourBase : MonoBehaviour
{
    [SerializeField]
    protected CSceneCamera m_CameraControl;
    [SerializeField]
    protected StandPlayerPosition[] m_StandPlayerPosition;

    private Dictionary<int, ISceneItem> m_SceneItemMap = new Dictionary<int, ISceneItem>();
    private Dictionary<byte, ISceneEventItem> m_SceneEventItemMap = new Dictionary<byte, ISceneEventItem>();

    public IScenceType CurScene;
    public ISceneItem CurSceneItem;

    public ISceneCamera CameraControl
    {
        get
        {
            if (m_CameraControl == null)
            {
                m_CameraControl = GetComponentInChildren<CSceneCamera>();
            }
            return m_CameraControl;
        }
    }

    public IStandPlayerPosition[] StandPlayerPosition
    {
        get { return m_StandPlayerPosition; }
    }

    public Transform[] GetStandPlayerPositions(int group)
    {
        if (m_StandPlayerPosition == null || group < 0 || group >= m_StandPlayerPosition.Length || m_StandPlayerPosition[group] == null)
        {
            return null;
        }
        return m_StandPlayerPosition[group].PlayerPosition;
    }

    public Transform GetStandPlayerPosition(int group, int index)
    {
        Transform[] positions = GetStandPlayerPositions(group);
        return positions != null && index >= 0 && index < positions.Length ? positions[index] : null;
    }

    public void RegisterSceneItem(ISceneItem item)
    {
        m_SceneItemMap[item.ItemIndex] = item;
    }

    public ISceneItem GetSceneObjByIndex(int index)
    {
        ISceneItem item = null;
        m_SceneItemMap.TryGetValue(index, out item);
        return item;
    }

    public Dictionary<int, ISceneItem> GetSceneItemMap()
    {
        return m_SceneItemMap;
    }

    public void RegisterSceneEventItem(ISceneEventItem item)
    {
        m_SceneEventItemMap[item.EventID] = item;
    }

    public ISceneEventItem GetSceneEventItemByID(byte eventID)
    {
        ISceneEventItem item = null;
        m_SceneEventItemMap.TryGetValue(eventID, out item);
        return item;
    }

    /// <summary>
    /// A fixed camera stays where it is and follows no player.
    /// </summary>
    public void CameraFixed(bool bFixed)
    {
        if (CameraControl != null && m_CameraControl.SpringControl != null)
        {
            m_CameraControl.SpringControl.enabled = !bFixed;
        }
    }

    public void CameraInFocus(Transform target)
    {
        if (CameraControl != null && m_CameraControl.SpringControl != null)
        {
            m_CameraControl.SpringControl.PlayerTran = target;
        }
    }

    public void CameraNoFocus()
    {
        CameraInFocus(null);
    }

    /// <summary>
    /// An empty scene shows the players without the scene around them.
    /// </summary>
    public void EmptyScene(bool bEmpty)
    {
        if (CameraControl == null)
        {
            return;
        }
        if (bEmpty)
        {
            CameraControl.HideMask(GameLayer.Scene);
        }
        else
        {
            CameraControl.RevertMask(GameLayer.Scene);
        }
    }
}
