using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The tower of the fairy land scene: one floor a level, up to the highest level open. Clicking a
/// floor reports its level; looking away from the current level shows the way back, and
/// ReturnCurLevel goes back to it.
/// </summary>
public class FairyOperation : MonoBehaviour
{
    private int m_CurLevel;
    private int m_MaxLevel;
    private int m_ViewLevel;
    private Callback<int> m_OnClickLevel;
    private Callback<bool> m_OnShowReturn;

    public void Init(int curLevel, int maxLevel, Callback<int> onClickLevel, Callback<bool> onShowReturn)
    {
        m_MaxLevel = maxLevel;
        m_OnClickLevel = onClickLevel;
        m_OnShowReturn = onShowReturn;
        Refresh(curLevel);
    }

    public void Refresh(int curLevel)
    {
        m_CurLevel = curLevel;
        ReturnCurLevel();
    }

    public void ReturnCurLevel()
    {
        ViewLevel(m_CurLevel);
    }

    private void ViewLevel(int level)
    {
        m_ViewLevel = Mathf.Clamp(level, 1, Mathf.Max(1, m_MaxLevel));
        if (m_OnShowReturn != null)
        {
            m_OnShowReturn(m_ViewLevel != m_CurLevel);
        }
    }

    private void OnClickLevel(int level)
    {
        ViewLevel(level);
        if (m_OnClickLevel != null)
        {
            m_OnClickLevel(m_ViewLevel);
        }
    }
}
