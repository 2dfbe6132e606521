using UnityEngine;

/// <summary>
/// Gives the three resources to the group through the my-dance-group window.
/// </summary>
public class MyDanceGroupUI_Contribute : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private UIInput m_InputResA = null;
    [SerializeField]
    private UIInput m_InputResB = null;
    [SerializeField]
    private UIInput m_InputResC = null;

    /// <summary>
    /// A count that is not a number gives 0.
    /// </summary>
    public static uint ParseCount(string text)
    {
        uint count = 0;
        uint.TryParse(text, out count);
        return count;
    }

    private void OnClickOKBtn()
    {
        m_Control.RequestContributeRes(ParseCount(m_InputResA.text), ParseCount(m_InputResB.text), ParseCount(m_InputResC.text));
        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
