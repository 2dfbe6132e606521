/*
 * Base for tutorial elements such as balls and lines. It holds the element's index and owning
 * operator, routes Awake to the overridable OnAwake, and gives Begin and End their shared activate
 * and deactivate behaviour; the other virtual members are no-op defaults.
 */
using System;
using PrideLor.Client.Common;
using UnityEngine;


public class GuideElement : MonoBehaviour
{
    // 标记每个操作item的类别
    public enum ElemType : byte
    {
        Ball, // 球类的操作
        Line  // 线类的操作
    }

   
    private int mElemIndex;
    private GuideOperator mElemOp;


    // 类型
    public virtual ElemType Type { get; private set; }

    // 标记此操作元素的索引
    public int ElementIndex
    {
        get
        {
            return this.mElemIndex;
        }

        set
        {
            this.mElemIndex = value;
        }
    }

    // 此元素所属的操作组
    public GuideOperator ElementOp
    {
        get
        {
            return this.mElemOp;
        }

        set
        {
            this.mElemOp = value;
        }
    }

    // 在Awake的时候
    private void Awake()
    {
        this.OnAwake();
    }

    // 子类可实现的awake
    public virtual void OnAwake()
    {
    }

    // 开始操作
    public virtual void Begin()
    {
        this.gameObject.SetActive(true);
    }

    // 结束操作
    public virtual void End(BeatResultRank rank)
    {
        // Detaches the element from its operator and resets its index before hiding it, so a
        // reused element starts without stale links.
        this.mElemIndex = 0;
        this.mElemOp = null;

        this.gameObject.SetActive(false);
    }

    // 可用
    public virtual void Enable()
    {
    }

    // 是否操作完成
    public virtual bool IsComplete
    {
        get
        {
            return false;
        }
    }

    // 重置
    public virtual void Reset()
    {
    }
}
