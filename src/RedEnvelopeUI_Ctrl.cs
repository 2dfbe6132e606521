using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 红包界面
/// </summary>
public class RedEnvelopeUI_Ctrl : UIWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_redenvelope;
        }
    }

    /// <summary>
    /// 关闭开红包的结果
    /// </summary>
    public void OnCloseOpenResult()
    {
    }
}
