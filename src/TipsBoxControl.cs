using UnityEngine;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// The message box on screen. Boxes asked for here wait in TipsBoxMgr's turn with the others; the
/// box's buttons answer the box on screen.
/// </summary>
public class TipsBoxControl : MonoBehaviour
{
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
