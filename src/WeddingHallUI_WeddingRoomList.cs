using UnityEngine;

/// <summary>
/// The wedding hall's room list, which shows its loading mark while a page waits for the server.
/// </summary>
public class WeddingHallUI_WeddingRoomList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Loading;

    public bool Loading
    {
        set
        {
            if (m_Loading != null)
            {
                m_Loading.SetActive(value);
            }
        }
    }
}
