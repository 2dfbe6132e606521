using UnityEngine;

/// <summary>
/// A link button under a mail's text: shows its content button's title and runs it on click.
/// </summary>
public class MailContentBtnMono : CacheItemBase
{
    [SerializeField]
    private UILabel m_Title;

    private IMailContentBtn m_ContentBtn;

    public void InitItem(IMailContentBtn contentBtn)
    {
        m_ContentBtn = contentBtn;
        m_Title.text = contentBtn.Title;
    }

    void OnClick()
    {
        if (m_ContentBtn != null)
        {
            m_ContentBtn.OnClick();
        }
    }
}
