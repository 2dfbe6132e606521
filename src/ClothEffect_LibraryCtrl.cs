using UnityEngine;

/// <summary>
/// The cloth effect library of the handbook.
/// </summary>
public class ClothEffect_LibraryCtrl : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
