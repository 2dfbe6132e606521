// Stand-in for NGUI's UIImageButton: a button whose sprite (target) shows normalSprite while it
// is enabled and disabledSprite while it is not.
public class UIImageButton : UnityEngine.MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    private bool m_Enabled = true;

    public bool isEnabled
    {
        get { return m_Enabled; }
        set
        {
            m_Enabled = value;
            string sprite = value ? normalSprite : disabledSprite;
            if (target != null && !string.IsNullOrEmpty(sprite))
            {
                target.spriteName = sprite;
            }
        }
    }
}
