// Stand-in for NGUI's UIFont: measures printed text (each character one unit wide, each line one
// unit high, colour codes left out when encoding is on) and keeps its dynamic font settings. No
// glyphs are made.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
    }

    public int dynamicFontSize = 16;
    private Material m_DynamicMaterial;

    public int size
    {
        get { return dynamicFontSize; }
    }

    public static void ClearDynamicFontImmediate()
    {
    }

    public void CreateDynamicFont(Material material)
    {
        m_DynamicMaterial = material;
    }

    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        return PrintedSize(text, encoding);
    }

    internal static Vector2 PrintedSize(string text, bool encoding)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        int lines = 1;
        int width = 0;
        int maxWidth = 0;
        for (int i = 0; i < text.Length; ++i)
        {
            int symbol = encoding ? NGUITools.ParseSymbol(text, i, null, false) : 0;
            if (symbol > 0)
            {
                i += symbol - 1;
            }
            else if (text[i] == '\n')
            {
                ++lines;
                width = 0;
            }
            else
            {
                maxWidth = Mathf.Max(maxWidth, ++width);
            }
        }
        return new Vector2(maxWidth, lines);
    }
}
