/*
 * Shows a child's title name on a UI label: SetChildName applies the global UI font and the text,
 * coloured yellow for the main character and white otherwise. OwnChild only stores a NewChild
 * reference for other code to use.
 */
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 孩子称号控制类
/// </summary>
public class ChildTitle : MonoBehaviour
{
    // 孩子名字称号显示
    [SerializeField]
    private UILabel m_NameLabel = null;
    private NewChild m_OwnChild;
    /// <summary>
    /// 自身孩子对象(非孩子称号，当孩子成为称号的组件之一用来进行其他相关操作)
    /// </summary>
    public NewChild OwnChild
    {
        get { return m_OwnChild; }
        set { m_OwnChild = value; }
    }
    /// <summary>
    /// 设置称号名字
    /// </summary>
    /// <param name="name">称号名字</param>
    /// <param name="bMain">主角还是其他人</param>
    public void SetChildName(string name, bool bMain)
    {
        m_NameLabel.font = GlobalValue.s_UIFont;
        m_NameLabel.text = name;
        if (bMain)
            m_NameLabel.color = Color.yellow;
        else
            m_NameLabel.color = Color.white;
    }
}
