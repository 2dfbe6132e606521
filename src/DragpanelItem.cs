using UnityEngine;
/// <summary>
/// 在UIAutoMovePanel中的选项继承于此类。
/// 用于生成对应面板的容器
/// </summary>
public abstract class DragpanelItem : MonoBehaviour
{
    /// <summary>
    /// 是否已经初始化
    /// </summary>
    internal bool m_HasInit = false;

    /// <summary>
    /// 拖动容器
    /// </summary>
    public virtual UIDragPanelContents DragPanelContents
    {
        get { return null; }
    }


    public virtual void OnCreate()
    { }

    /// <summary>
    /// 在刷出之前
    /// </summary>
    public virtual void OnShow()
    { }

    /// <summary>
    /// 在隐藏的时候
    /// </summary>
    public virtual void OnHideItem()
    { }

    public bool HasInit()
    {
        return m_HasInit;
    }
}
