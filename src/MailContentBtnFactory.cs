using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Makes the button of a tag found in a mail's text ("&lt;tag ...&gt;text&lt;/tag&gt;" or
/// "&lt;tag .../&gt;") with the factory that has that tag; null for a tag no factory has.
/// </summary>
public class MailContentBtnFactory
{
    private List<IMailContentBtnFactory> m_Factories = new List<IMailContentBtnFactory>();

    public IMailContentBtn CreateMailContentBtn(string tagText)
    {
        Match match = Regex.Match(tagText ?? string.Empty, @"^<(\S+?)[\s/>]");
        if (!match.Success)
        {
            return null;
        }
        IMailContentBtnFactory factory = m_Factories.Find(f => string.Equals(f.Tag, match.Groups[1].Value, System.StringComparison.OrdinalIgnoreCase));
        if (factory == null)
        {
            return null;
        }
        IMailContentBtn btn = factory.CreateMailContentBtn();
        Match inner = Regex.Match(tagText, @"^<[^>]*>(.*?)</", RegexOptions.Singleline);
        btn.Init(inner.Success ? inner.Groups[1].Value : string.Empty, tagText);
        return btn;
    }
}
