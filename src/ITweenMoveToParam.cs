using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Settings of one iTween move: where to, in local or world space, how long and with which ease.
/// TweenHash gives them as iTween.MoveTo takes them.
/// </summary>
[Serializable]
public class ITweenMoveToParam
{
    [SerializeField]
    private Vector3 m_ToPos;
    [SerializeField]
    private bool m_IsLocal = true;
    [SerializeField]
    private float m_Time = 0.3f;
    [SerializeField]
    private iTween.EaseType m_EaseType = iTween.EaseType.linear;

    public Vector3 ToPos
    {
        get { return m_ToPos; }
    }

    public bool IsLocal
    {
        get { return m_IsLocal; }
    }

    public Hashtable TweenHash
    {
        get { return iTween.Hash("position", m_ToPos, "islocal", m_IsLocal, "time", m_Time, "easetype", m_EaseType); }
    }
}
