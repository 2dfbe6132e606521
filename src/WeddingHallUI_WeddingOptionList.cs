using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its callers: the option list that opens
/// beside a row of the wedding status list, for that row's wedding.
/// </summary>
public class WeddingHallUI_WeddingOptionList : MonoBehaviour
{
    public void ShowOption(Transform item, WeddingStatusItemInfo itemInfo)
    {
        transform.position = new Vector3(transform.position.x, item.position.y, transform.position.z);
        gameObject.SetActive(true);
    }
}
