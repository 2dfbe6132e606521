// Stand-in for NGUI's UILabel: a widget that keeps its text, font, line settings and outline
// effect; its size is the text's printed size.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Outline,
    }

    public string text = "";
    public UIFont font;
    public int lineWidth;
    public int maxLineCount;
    public bool supportEncoding = true;
    public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;

    public override Vector2 relativeSize
    {
        get { return UIFont.PrintedSize(text, supportEncoding); }
    }
}
