using UnityEngine;

/// <summary>
/// A row of star sprites showing a level: the first level stars are lit, the rest are not.
/// </summary>
public class StarSpriteHelp : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_Stars = null;

    public void SetStars(byte level)
    {
        if (m_Stars != null)
        {
            for (int i = 0; i < m_Stars.Length; i++)
            {
                if (m_Stars[i] != null)
                {
                    m_Stars[i].SetActive(i < level);
                }
            }
        }
    }
}
