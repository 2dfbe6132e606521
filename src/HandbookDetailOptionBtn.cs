using UnityEngine;

/// <summary>
/// A collect, like or dislike button of the handbook detail: on or off, shown by its checked mark.
/// </summary>
public class HandbookDetailOptionBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CheckedObj = null;

    private bool m_State;

    public bool State
    {
        get { return m_State; }
    }

    public void SetOptionState(bool state)
    {
        m_State = state;
        if (m_CheckedObj != null)
        {
            m_CheckedObj.SetActive(state);
        }
    }
}
