using UnityEngine;

/// <summary>
/// 宝箱界面: shown when the fairy land's storage box can be opened.
/// </summary>
public class DanceGroupFairyStorage : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
