using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// The message box panel that the main screens share: each screen docks it under its own dock
/// transform while it shows (AttachMsgBox) and lets it go when it hides (DettachMsgBox). A tap on
/// it opens the message box window.
/// </summary>
public class MsgBoxUI_BoxCtrl : MonoBehaviour
{
    private static MsgBoxUI_BoxCtrl s_BoxCtrl = null;

    /// <summary>
    /// The panel's transform, which the screens place and animate; made on first use.
    /// </summary>
    public static Transform BoxPanelParent
    {
        get
        {
            if (s_BoxCtrl == null)
            {
                GameObject go = new GameObject("MsgBoxPanel");
                s_BoxCtrl = go.AddComponent<MsgBoxUI_BoxCtrl>();
            }
            return s_BoxCtrl.transform;
        }
    }

    public static void AttachMsgBox(Transform dock)
    {
        AttachMsgBox(dock, Vector3.one);
    }

    public static void AttachMsgBox(Transform dock, Vector3 scale)
    {
        Transform panel = BoxPanelParent;
        panel.parent = dock;
        panel.localPosition = Vector3.zero;
        panel.localScale = scale;
        panel.gameObject.SetActive(true);
    }

    public static void DettachMsgBox()
    {
        if (s_BoxCtrl != null)
        {
            s_BoxCtrl.transform.parent = null;
            s_BoxCtrl.gameObject.SetActive(false);
        }
    }

    void OnClick()
    {
        UIMgr.ShowUISync(UIFlag.ui_msgbox);
    }

    private void Awake()
    {
        s_BoxCtrl = this;
    }

    private void OnDestroy()
    {
        if (s_BoxCtrl == this)
        {
            s_BoxCtrl = null;
        }
    }
}
