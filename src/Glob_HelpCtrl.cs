using System;
using UnityEngine;

/// <summary>
/// Help pop-up with a blocking layer behind it; optionally scales the content from a minimum to a
/// maximum scale with iTween.
/// </summary>
public class Glob_HelpCtrl : MonoBehaviour
{
    /// <summary>
    /// 内容 Root go,注：包括一个向下的箭头
    /// </summary>
    [SerializeField]
    GameObject m_Content = null;

    /// <summary>
    /// 防止用户点击非游戏区域的区域 Root go 
    /// </summary>
    [SerializeField]
    GameObject m_Blocking = null;

    /// <summary>
    /// 帮助的标题
    /// </summary>
    [SerializeField]
    UILabel m_LblHelpTitle = null;

    /// <summary>
    /// 帮助的Tips 
    /// </summary>
    [SerializeField]
    UILabel m_LblHelpTips = null;

    /// <summary>
    /// 是否需要缓动
    /// </summary>
    [SerializeField]
    bool m_NeedTween = true;

    /// <summary>
    /// 一次缓动的时间
    /// </summary>
    [SerializeField]
    float m_TweenTime = 1f;

    /// <summary>
    /// 最小值的的缩放的值
    /// </summary>
    [SerializeField]
    Vector3 m_MinScale = Vector3.zero;

    /// <summary>
    /// 最大的缩放的值
    /// </summary>
    [SerializeField]
    Vector3 m_MaxScale = Vector3.zero;

    /// <summary>
    /// 当点击空白区域取消，回调处理
    /// </summary>
    public Action OnHideHelpGo { get; set; }

    void Awake()
    {
        GlobalFunc.SetFont(gameObject);

        // Starts hidden, so OnHideHelpGo runs here too if it is already set at Awake.
        HideHelp();
    }

    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="helpTitle"></param>
    /// <param name="helpTips"></param>
    public void SetHelp(string helpTitle, string helpTips)
    {
        // A null argument keeps the label's current text, so title and tips can be updated one at
        // a time.
        if (helpTips != null)
        {
            m_LblHelpTips.text = helpTips;
        }

        if (helpTitle != null)
        {
            m_LblHelpTitle.text = helpTitle;
        }
    }

    /// <summary>
    /// 打开 help go
    /// </summary>
    public void Show()
    {
        m_Content.SetActive(true);
        m_Blocking.SetActive(true);

        if(m_NeedTween)
        {
            // Scales from the current scale, which HideHelp resets to the minimum, so each opening
            // grows from small to large.
            iTween.ScaleTo(m_Content, m_MaxScale, m_TweenTime);
        }
    }

    /// <summary>
    /// 隐藏 help go
    /// </summary>
    public void HideHelp()
    {
        if(m_NeedTween)
        {
            // A running tween is stopped before the scale reset; otherwise it could keep scaling
            // the hidden content.
            iTween.Stop(m_Content);

            m_Content.transform.localScale = m_MinScale;
        }

        m_Content.SetActive(false);
        m_Blocking.SetActive(false);

        // Fires on every hide, including the one from Awake and hides called from code, not only
        // on clicking the blank area.
        if (OnHideHelpGo != null)
        {
            OnHideHelpGo();
        }
    }

    void OnHideHelp()
    {
        HideHelp();
    }
}
