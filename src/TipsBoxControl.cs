/*
 * Shows TipsBoxMgr's boxes on screen. Awake registers this object as the single instance, keeps it
 * across scenes and notes the prefab's yes text. The static ShowBox fills the labels from a box
 * and hides the object when it gets none. The Show methods pass their requests to TipsBoxMgr, and
 * the buttons pass their answers back.
 */
using UnityEngine;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// The message box on screen. Boxes asked for here wait in TipsBoxMgr's turn with the others; the
/// box shows the first of them (its text, its yes text, the no button of a yes/no box) and is
/// hidden while none waits; its buttons answer the box on screen. It lives across scenes.
/// </summary>
public class TipsBoxControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelContent;
    [SerializeField]
    private UILabel m_LabelYes;
    [SerializeField]
    private GameObject m_BtnNo;

    private string m_DefaultYesText;

    private static TipsBoxControl s_TipsBoxControl;

    void Awake()
    {
        // The static methods reach the box only through this field; if a second copy wakes, it
        // takes over.
        s_TipsBoxControl = this;
        DontDestroyOnLoad(gameObject);
        // This is read before any box sets the label, so it keeps the prefab's own text for boxes
        // with no yes text of their own.
        m_DefaultYesText = m_LabelYes.text;
        // A box asked for before this object woke up appears at once; a null current box hides the
        // object.
        ShowBox(TipsBoxMgr.CurrentBox);
    }

    void OnDestroy()
    {
        // Clears the field only if it still holds this object, so destroying a second copy leaves
        // the registered one in place.
        if (s_TipsBoxControl == this)
        {
            s_TipsBoxControl = null;
        }
    }

    internal static void ShowBox(TipsBoxMgr.TipsBoxInfo info)
    {
        if (s_TipsBoxControl == null)
        {
            return;
        }
        s_TipsBoxControl.gameObject.SetActive(info != null);
        if (info != null)
        {
            s_TipsBoxControl.m_LabelContent.text = info.m_strContent;
            // A box with null yes text gets the prefab text back instead of the previous box's
            // custom text.
            s_TipsBoxControl.m_LabelYes.text = info.m_strYesText ?? s_TipsBoxControl.m_DefaultYesText;
            s_TipsBoxControl.m_BtnNo.SetActive(info.m_bYesNo);
        }
    }

    public static void ShowOKTipsBox(string content)
    {
        TipsBoxMgr.ShowOKTipsBox(content);
    }

    public static void ShowOKTipsBox(string content, CallBKNoData callBK)
    {
        TipsBoxMgr.ShowOKTipsBox(content, callBK);
    }

    public static void ShowYesNoTipsBox(string content, CallBKNoData yesCallBK)
    {
        TipsBoxMgr.ShowYesNoTipsBox(content, yesCallBK);
    }

    public static void ShowYesNoTipsBox(string content, CallBKNoData yesCallBK, CallBKNoData noCallBK)
    {
        TipsBoxMgr.ShowYesNoTipsBox(content, yesCallBK, noCallBK);
    }

    public static void ShowYesNoTipsBox(string content, string yesText, CallBKNoData yesCallBK)
    {
        TipsBoxMgr.ShowYesNoTipsBox(content, yesText, yesCallBK);
    }

    public static void ShowYesNoTipsBox(string content, CallBKWithData yesCallBK, object yesData)
    {
        TipsBoxMgr.ShowYesNoTipsBox(content, yesCallBK, yesData);
    }

    public static void ShowYesNoTipsBox(string content, CallBKWithData yesCallBK, object yesData, CallBKWithData noCallBK, object noData)
    {
        TipsBoxMgr.ShowYesNoTipsBox(content, yesCallBK, yesData, noCallBK, noData);
    }

    public static void ShowYesNoTipsBox(string content, string yesText, CallBKWithData yesCallBK, object yesData, CallBKWithData noCallBK, object noData)
    {
        TipsBoxMgr.ShowYesNoTipsBox(content, yesText, yesCallBK, yesData, noCallBK, noData);
    }

    void OnClickYes()
    {
        TipsBoxMgr.AnswerBox(true);
    }

    void OnClickNo()
    {
        TipsBoxMgr.AnswerBox(false);
    }
}
