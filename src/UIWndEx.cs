/*
 * Window base that groups its serialized behaviours into a UIBaseMgr keyed by the window's UIID.
 * Awake creates the manager before OnEnable registers it, and OnDisable unregisters it.
 */
using UnityEngine;
using PrideLor.Client.Common;

public abstract class UIWndEx : UIWnd 
{
    [SerializeField]
    protected UIBaseCreate[] m_AllBehaviors;

    private UIBaseMgr m_UIBaseMgr;

    protected UIWndEx()
    {}

    protected override void Awake()
    {
        base.Awake();

        m_UIBaseMgr = new UIBaseMgr(UIID, m_AllBehaviors);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        UIBaseMgr.AddMgr(m_UIBaseMgr);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UIBaseMgr.RemoveMgr(m_UIBaseMgr);
    }
}
