// Stand-in for NGUI's UIButton: a coloured button that can be turned off.
public class UIButton : UIButtonColor
{
    public bool isEnabled = true;
}
