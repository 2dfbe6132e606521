using UnityEngine;

/// <summary>
/// The guide of the big mama room: its steps are shown one after another, a click moves to the
/// next, and after the last one the room leaves the guide.
/// </summary>
public class DanceGroup_BigMamaGuideCtrl : MonoBehaviour
{
    [SerializeField]
    private DanceGroup_BigMamaRoomWnd m_RoomWnd = null;
    [SerializeField]
    private GameObject[] m_Steps = null;

    private int m_CurStep;

    public void InitGuide()
    {
        ShowStep(0);
    }

    public void ClearGuide()
    {
        ShowStep(-1);
    }

    private void ShowStep(int step)
    {
        m_CurStep = step;
        for (int i = 0; i < m_Steps.Length; ++i)
        {
            m_Steps[i].SetActive(i == step);
        }
    }

    private void OnClickNext()
    {
        if (m_CurStep + 1 < m_Steps.Length)
        {
            ShowStep(m_CurStep + 1);
        }
        else
        {
            m_RoomWnd.FinishGuide();
        }
    }
}
