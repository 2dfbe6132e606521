using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

/// <summary>
/// The list of the message box's entries.
/// </summary>
public class MsgBoxUI_ItemList : MonoBehaviour
{
    /// <summary>
    /// A message the player opened or ignored leaves the box.
    /// </summary>
    public void RefreshItemWhenOpen(MsgBoxInfo info, MsgBoxInfoType type)
    {
        MsgBoxData.RemoveMsg(info);
    }
}
