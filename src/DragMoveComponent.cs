/*
 * Turns a horizontal finger drag into a page change between two pages, indexed 1 and 2, through
 * the IDragMoveComponentHandler passed to Init. Init must run before any drag or release input
 * arrives. OnDrag fixes the direction from the first nonzero horizontal delta and adds up the
 * length of every delta. On release, OnPress decides whether to change page and then resets the
 * drag state.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
///在2P游戏模式下，左右滑动手指，切换角色选择界面
/// </summary>
public class DragMoveComponent : MonoBehaviour
{

    private enum EMoveDir : byte { None = 0, Left = 1, Right = 2 }
    /// <summary>
    /// 松手时拖拽累计量需超过该值才会翻页
    /// </summary>
    private float m_nMinDragAmount = 50.0f; 
    private EMoveDir m_eMoveDir = EMoveDir.None;
    private float m_nDragDuration = 0.0f;


    [SerializeField]
    private BoxCollider m_colliderBlock = null;

    bool m_IsDraging = false;//是否处于拖拽状态 

    /// <summary>
    /// 当前页
    /// </summary>
    private byte m_nCurIndex;


    IDragMoveComponentHandler m_DragHandler = null;
    public void Init(IDragMoveComponentHandler handler, byte initIndex)
    {
        m_DragHandler = handler;
        m_nCurIndex = initIndex;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            //start dragging, do nothing.
        }
        else
        {
            byte nIndex = m_nCurIndex;

            // A page change needs three things: the handler is idle, the accumulated drag length
            // is above 50 and a direction is known. For example, three deltas of length 20 total
            // 60 and pass.
            if (!m_DragHandler.IsMoving && m_nDragDuration > m_nMinDragAmount && m_eMoveDir != EMoveDir.None)
            {
                if (m_eMoveDir == EMoveDir.Left)
                {
                    // A left drag only goes back from page 2 and a right drag only goes forward
                    // from page 1; in every other case the index stays.
                    if (m_nCurIndex == 2)
                    {
                        nIndex = 1;
                        m_DragHandler.ToPrevious();
                    }
                }
                else if (m_eMoveDir == EMoveDir.Right)
                {
                    if (m_nCurIndex == 1)
                    {
                        nIndex = 2;
                        m_DragHandler.ToNext();
                    }
                }
                m_nCurIndex = nIndex;
            }

            m_IsDraging = false;
            m_nDragDuration = 0.0f;
        }
    }

    void OnDrag(Vector2 delta)
    {
		if (!m_IsDraging && !m_DragHandler.IsMoving)
        {
            if (delta.x > 0)
            {
                m_IsDraging = true;
                m_eMoveDir = EMoveDir.Right;
            }
            else if (delta.x < 0)
            {
                m_IsDraging = true;
                m_eMoveDir = EMoveDir.Left;
            }
            else
            {
                m_IsDraging = false;
                m_eMoveDir = EMoveDir.None;
                m_nDragDuration = 0.0f;
            }

        }

        m_nDragDuration += delta.magnitude;
    }
}
