using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// The announcement board of the big mama room: it shows the part that matches the activity's
/// current stage (0 not started, 1 fighting, 2 beaten).
/// </summary>
public class DanceGroup_BigMamaAnnounce : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_StateObjects = null;

    public void SetAnnounce()
    {
        for (int i = 0; i < m_StateObjects.Length; ++i)
        {
            m_StateObjects[i].SetActive(i == DanceGroupBigMamaData.m_nCurActivityState);
        }
    }
}
