using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The option list that opens beside a guest of the wedding room for that guest, and closes when
/// the room window asks.
/// </summary>
public class WeddingRoomUI_OptionList : MonoBehaviour
{
    public void ShowOptionList(Transform item, WeddingRoomPlayer guestInfo)
    {
        transform.position = new Vector3(transform.position.x, item.position.y, transform.position.z);
        gameObject.SetActive(true);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }
}
