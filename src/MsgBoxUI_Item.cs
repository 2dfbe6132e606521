using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

/// <summary>
/// One entry of the message box list; the option popup acts on its message.
/// </summary>
public class MsgBoxUI_Item : MonoBehaviour
{
    public MsgBoxInfo CurMsgBoxInfo { get; set; }
}
