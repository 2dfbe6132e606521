using PrideLor.Client.Common;

/// <summary>
/// One kind of welfare as the welfare window and the shortcut bar's red point see it: whether it
/// is on, whether something of it waits to be taken, its icon (a sprite named by its kind) and
/// what its button opens.
/// </summary>
public class Welfare : IWelfare
{
    private EWelfareType m_Type;
    private CallbackReturn<bool> m_IsOpening;
    private CallbackReturn<bool> m_State;
    private Callback m_OnClick;

    public Welfare(EWelfareType type, CallbackReturn<bool> isOpening, CallbackReturn<bool> state, Callback onClick)
    {
        m_Type = type;
        m_IsOpening = isOpening;
        m_State = state;
        m_OnClick = onClick;
    }

    public void OnClickBtn()
    {
        m_OnClick();
    }

    public bool IsOpening()
    {
        return m_IsOpening();
    }

    public string GetSpritName()
    {
        return m_Type.ToString();
    }

    public bool GetState()
    {
        return m_State();
    }
}
