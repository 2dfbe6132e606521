using UnityEngine;

/// <summary>
/// The cloth effect detail shown over the item bag; the bag hides it when it closes.
/// </summary>
public class ClothEffect_ItemBagDetailCtrl : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
