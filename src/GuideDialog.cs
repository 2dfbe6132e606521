/*
 * GuideDialogInfo carries an NPC sprite name and text. GuideDialogControl, the ui_guidedialog
 * window, fills its sprite and label from it when shown, swaps only the text on
 * "NewGuide_RefreshDialog" while enabled, and on Next closes and broadcasts
 * "NewGuide_ShowGuideArrow".
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class GuideDialogInfo
{
    public string m_strNPCImage = string.Empty;
    public string m_strNPCContent = string.Empty;
}

public class GuideDialogControl: UIWnd
{
    [SerializeField]
    private UILabel m_LabelContent = null;
    [SerializeField]
    private UISprite m_SpriteNPC = null;
    public override UIFlag UIID { get { return UIFlag.ui_guidedialog; } }

    /// <summary>
    /// A null or foreign ExData becomes null here; ShowGuideDialog then logs and returns, and the
    /// base call still runs.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        GuideDialogInfo info = wndData.ExData as GuideDialogInfo;
        ShowGuideDialog(info);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    protected override void OnEnable()
    {
        Messenger<string>.AddListener("NewGuide_RefreshDialog", RefreshDialogContent);
    }

    protected override void OnDisable()
    {
        Messenger<string>.RemoveListener("NewGuide_RefreshDialog", RefreshDialogContent);
    }

    void OnClickNext()
    {
        UIMgr.CloseUI(this);
        PrideLor.Client.Common.Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow");
    }

    void ShowGuideDialog(GuideDialogInfo info)
    {
        if (info == null)
        {
            Debug.Log("Show Guide Dialog Error: info is null");
            return;
        }

        // An image name missing from the atlas keeps the current sprite, while the text is still
        // set.
        UIAtlas Atalas = m_SpriteNPC.atlas;
        if (Atalas != null && Atalas.GetSprite(info.m_strNPCImage) != null)
            m_SpriteNPC.spriteName = info.m_strNPCImage;

        m_LabelContent.text = info.m_strNPCContent;
    }

    void RefreshDialogContent(string content)
    {
        m_LabelContent.text = content;
    }
}
