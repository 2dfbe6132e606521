using UnityEngine;
using PrideLor.Client.Logic.CatWalk;

/// <summary>
/// The tap track of a stage's tempo mode. Once played it walks the current group's beats, one each
/// UnitTime, telling the tempo manager's callbacks as each beat and then the group ends; it stops
/// at the end of the group until played again. There is one at a time, Instance.
/// </summary>
public class CatWalkTempoControl : MonoBehaviour
{
    private static CatWalkTempoControl s_Instance;

    private int m_CurIndex;
    private float m_BeatTime;
    private bool m_Playing;

    public static CatWalkTempoControl Instance
    {
        get { return s_Instance; }
    }

    private void Awake()
    {
        s_Instance = this;
    }

    private void OnDestroy()
    {
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }

    public void Play()
    {
        m_BeatTime = 0f;
        m_Playing = true;
    }

    /// <summary>
    /// The next group starts from its first beat's time.
    /// </summary>
    public void ResetToNextTime()
    {
        m_BeatTime = 0f;
    }

    /// <summary>
    /// A new round starts again from the first beat.
    /// </summary>
    public void ResetForNextRound()
    {
        m_Playing = false;
        m_BeatTime = 0f;
        m_CurIndex = 0;
    }

    private void Update()
    {
        CatWalkStageTempoModeManage tempo = CatWalkStageTempoModeManage.Instance;
        if (!m_Playing || tempo.UnitTime <= 0f || tempo.ItemCount <= 0)
        {
            return;
        }
        m_BeatTime += Time.deltaTime;
        if (m_BeatTime < tempo.UnitTime)
        {
            return;
        }
        m_BeatTime -= tempo.UnitTime;
        int index = m_CurIndex++;
        if (tempo.CallBackClick != null)
        {
            tempo.CallBackClick(index);
        }
        if (m_CurIndex % tempo.ItemCount == 0)
        {
            m_Playing = false;
            if (tempo.CallBackGroupEnd != null)
            {
                tempo.CallBackGroupEnd(index / tempo.ItemCount);
            }
        }
    }
}
