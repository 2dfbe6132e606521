/*
 * Each frame, shows one object and hides an optional second one, depending on whether this
 * transform's world position lies in a rectangle given by its top-left and bottom-right corners.
 * One InitItem overload must run first; until then Update does nothing.
 */
using UnityEngine;

/// <summary>
/// 可拖拽Panel中Item的拖拽状态切换操作
/// </summary>
public class DragablePanelItemShow : MonoBehaviour {
    [SerializeField]
    GameObject m_ShowGameObject = null;

    [SerializeField]
    GameObject m_HideGameObject = null;
    Transform m_Trans = null;

    Vector3 m_ShowTL = Vector3.zero;
    Vector3 m_ShowBR = Vector3.zero;

    public Transform TransShowGameObject
    {
        get
        {
            return (m_ShowGameObject == null) ? null : m_ShowGameObject.transform;
        }
    }

    public GameObject ShowGameObject
    {
        set
        {
            m_ShowGameObject = value;
        }
    }
    /// <summary>
    /// 初始化Item中模拟渲染效果的
    /// </summary>
    /// <param name="showTL"></param>
    /// <param name="showBR"></param>
    public void InitItem(Vector3 showTL, Vector3 showBR)
    {
        m_Trans = transform;
        m_ShowTL = showTL;
        m_ShowBR = showBR;
    }

    /// <summary>
    /// A null dock leaves that corner unchanged, which is the zero vector if it was never set.
    /// </summary>
    public void InitItem(Transform dockTL, Transform dockBR)
    {
        m_Trans = transform;
        if (dockTL != null)
        {
            m_ShowTL = dockTL.position;
        }
        if (dockBR != null)
        {
            m_ShowBR = dockBR.position;
        }
    }
    // Update is called once per frame
    void Update() 
    {
        if (m_ShowGameObject == null)
        {
            return;
        }
        if (m_Trans == null)
        {
            return;
        }
        // Top-left has the smaller x and the larger y. With TL (0, 10) and BR (10, 0), the point
        // (5, 5) shows and (5, 11) hides. Points on an edge count as inside.
        if (m_Trans.position.x >= m_ShowTL.x && m_Trans.position.x <= m_ShowBR.x &&
            m_Trans.position.y <= m_ShowTL.y && m_Trans.position.y >= m_ShowBR.y)
        {
            m_ShowGameObject.SetActive(true);
            if (m_HideGameObject != null)
            {
                m_HideGameObject.SetActive(false);
            }
        }
        else
        {
            m_ShowGameObject.SetActive(false);
            if (m_HideGameObject != null)
            {
                m_HideGameObject.SetActive(true);
            }
        }
    }
}
