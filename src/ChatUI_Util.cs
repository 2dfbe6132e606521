using System.Text;
using PrideLor.Client.Logic.Chat;
using UnityEngine;

/// <summary>
/// Text measures the chat lists share: an icon in a chat line (emoticon, VIP badge, voice bar,
/// title) takes the room of spaces as wide as the icon, and the line of a player's chat starts with
/// the markers of the sender's title and VIP badge and the sender's name.
/// </summary>
public static class ChatUI_Util
{
    /// <summary>
    /// An emoticon is as wide as the font is high.
    /// </summary>
    public const float MotionStrWidth = 1f;

    /// <summary>
    /// The spaces that hold an emoticon's place.
    /// </summary>
    public static string MotionStr
    {
        get
        {
            string str = string.Empty;
            float width = 0f;
            CalcNeedFillString(MotionStrWidth, ref str, ref width);
            return str;
        }
    }

    /// <summary>
    /// The printed size of one space.
    /// </summary>
    public static Vector2 OneCharScale
    {
        get { return GlobalValue.s_UIFont != null ? GlobalValue.s_UIFont.CalculatePrintedSize(" ", false, UIFont.SymbolStyle.Uncolored) : Vector2.zero; }
    }

    /// <summary>
    /// Fills str with spaces until they are at least needWidth wide (in font units); width is what
    /// they measure.
    /// </summary>
    public static void CalcNeedFillString(float needWidth, ref string str, ref float width)
    {
        float spaceWidth = OneCharScale.x;
        StringBuilder sb = new StringBuilder();
        width = 0f;
        while (spaceWidth > 0f && width < needWidth)
        {
            sb.Append(' ');
            width += spaceWidth;
        }
        str = sb.ToString();
    }

    /// <summary>
    /// As above, for a width given already scaled by the font scale.
    /// </summary>
    public static void CalcNeedFillString(float needWidth, float fontScale, ref string str, ref float width)
    {
        CalcNeedFillString(fontScale > 0f ? needWidth / fontScale : needWidth, ref str, ref width);
    }

    /// <summary>
    /// The head of a player's chat line: the title marker ("$" id+12345 "$"), the sender's name and
    /// the VIP marker ("&amp;" level+12345 "&amp;", which the chat info is told to show after the
    /// text before it). Hints and system lines have no sender and no head.
    /// </summary>
    public static string ParseChatContent(ChatInfo info)
    {
        StringBuilder sb = new StringBuilder();
        if (info != null && !string.IsNullOrEmpty(info.SendRoleName))
        {
            if (info.m_TitleID > 0)
            {
                sb.Append('$').Append(info.m_TitleID + 12345).Append('$');
            }
            sb.Append(info.SendRoleName);
            if (info.m_bIsVIP && info.m_nVIPLevel > 0)
            {
                info.AddShowVIPTxt(sb.ToString());
                sb.Append('&').Append(info.m_nVIPLevel + 12345).Append('&');
            }
            sb.Append(": ");
        }
        return sb.ToString();
    }
}
