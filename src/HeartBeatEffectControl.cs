using UnityEngine;

/// <summary>
/// The heart beat stage's effects, the select effect while partners are picked, and one show time
/// effect and one winner effect a pair (indexed by HeartBeatTeam); one of each list shows at a
/// time.
/// </summary>
public class HeartBeatEffectControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SelectEffect;

    [SerializeField]
    private GameObject[] m_ShowTimeEffect;

    [SerializeField]
    private GameObject[] m_WinnerEffect;

    public void OnSelectTimeBegin()
    {
        if (m_SelectEffect != null)
        {
            m_SelectEffect.SetActive(true);
        }
    }

    public void OnSelectTimeEnd()
    {
        if (m_SelectEffect != null)
        {
            m_SelectEffect.SetActive(false);
        }
    }

    public void OnShowTimeBegin(int team)
    {
        ShowOnly(m_ShowTimeEffect, team);
    }

    public void OnShowTimeEnd()
    {
        ShowOnly(m_ShowTimeEffect, -1);
    }

    public void ShowWinnerEffect(byte team)
    {
        ShowOnly(m_WinnerEffect, team);
    }

    private static void ShowOnly(GameObject[] effects, int index)
    {
        for (int i = 0; effects != null && i < effects.Length; i++)
        {
            if (effects[i] != null)
            {
                effects[i].SetActive(i == index);
            }
        }
    }
}
