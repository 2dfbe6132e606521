/*
 * Turns each "NewGuide_ShowGuideDialog" (image, content) broadcast into the guide dialog. It opens
 * the window with both values, or, when the window is already showing, forwards only the content,
 * so the NPC image stays unchanged.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class GuideDialogListener : MonoBehaviour
{
    void Start()
    {
        Messenger<string, string>.AddListener("NewGuide_ShowGuideDialog", ShowDialogHandler);
    }

    void OnDestroy()
    {
        Messenger<string, string>.RemoveListener("NewGuide_ShowGuideDialog", ShowDialogHandler);
    }

    void ShowDialogHandler(string image, string content)
    {
        GuideDialogInfo info = new GuideDialogInfo();
        info.m_strNPCImage = image;
        info.m_strNPCContent = content;

        if ( UIMgr.IsUIShowing(UIFlag.ui_guidedialog) )
            Messenger<string>.Broadcast("NewGuide_RefreshDialog", content);
        else
            UIMgr.ShowUISync(UIFlag.ui_guidedialog, info);
    }
}
