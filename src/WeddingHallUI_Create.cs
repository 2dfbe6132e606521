using UnityEngine;
using PrideLor.Client.Data.Tips;

/// <summary>
/// The wedding hall's create panel, which its room type list hands to each type cell: a type cell
/// clicked picks the wedding type, and confirming asks the hall to create the room with the name
/// and password typed.
/// </summary>
public class WeddingHallUI_Create : MonoBehaviour
{
    [SerializeField]
    private WeddingHallUI_Wedding m_Control;
    [SerializeField]
    private WeddingHallUI_WeddingTypeList m_TypeList;
    [SerializeField]
    private UIInput m_RoomName;
    [SerializeField]
    private UIInput m_InputPwd;

    private byte m_WeddingType;

    public void InitCreate()
    {
        m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
        m_InputPwd.text = string.Empty;
        m_WeddingType = 0;
        m_TypeList.InitRoomTypeList();
    }

    private void OnClickRoomType(GameObject go)
    {
        WeddingHallUI_WeddingTypeItem typeItem = go != null ? go.GetComponent<WeddingHallUI_WeddingTypeItem>() : null;
        if (typeItem != null)
        {
            m_WeddingType = typeItem.m_RoomType;
        }
    }

    private void OnClickConfirmBtn()
    {
        m_Control.RequestCreateRoom(m_WeddingType, m_RoomName.text, m_InputPwd.text);
    }

    private void OnClickCancelBtn()
    {
        m_TypeList.ClearRoomTypeList();
        gameObject.SetActive(false);
    }
}
