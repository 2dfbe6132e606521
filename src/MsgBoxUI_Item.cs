using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

/// <summary>
/// One entry of the message box list, showing its text; the option popup acts on its message.
/// </summary>
public class MsgBoxUI_Item : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Text;

    private MsgBoxUI_ItemList m_ItemList;

    public MsgBoxInfo CurMsgBoxInfo { get; set; }

    public void InitItem(MsgBoxInfo info, MsgBoxUI_ItemList itemList)
    {
        CurMsgBoxInfo = info;
        m_ItemList = itemList;
        m_Text.text = info.m_strTxt;
    }

    void OnClick()
    {
        m_ItemList.OnClickItem(this);
    }
}
