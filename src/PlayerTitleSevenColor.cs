using UnityEngine;

/// <summary>
/// The seven-colour light over a player's title: one part a colour, lit when that colour's
/// progress is full (100).
/// </summary>
public class PlayerTitleSevenColor : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_ColorParts = new GameObject[0];

    public void Show(ushort[] process)
    {
        for (int i = 0; i < m_ColorParts.Length; i++)
        {
            if (m_ColorParts[i] != null)
            {
                m_ColorParts[i].SetActive(process != null && i < process.Length && process[i] == 100);
            }
        }
    }
}
