/*
 * Drives the decompose bin's PlayMaker state machine and its progress label. Setting IsOpen sends
 * the open or close event only on a real change, and OnDecomposeSuc sends the shake event and
 * stores a callback. OnBinStateChange takes a state name matching one of the three event names:
 * open and close update IsOpen, and shake runs the stored callback once and then clears it.
 */
using System;
using PrideLor.Client.Common;
using UnityEngine;

/// <summary> ClothDecompose UI 的 分解停靠台UI </summary>
public class UIClothDecomposeBin : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblCount;
    // Decompose停靠台相关
    [SerializeField]
    private PlayMakerFSM m_PlayMaker;
    [SerializeField]
    private String m_EventOpen;
    [SerializeField]
    private String m_EventClose;
    [SerializeField]
    private String m_EventShake;
    private bool m_IsOpen = false;
    private Callback m_OnShakeFinish;

    public bool IsOpen
    {
        get { return m_IsOpen; }
        set
        {
            // Setting the same value sends nothing, so OnBinStateChange echoing the current state
            // does not resend the event.
            if (value != m_IsOpen)
            {
                m_IsOpen = value;
                if (m_PlayMaker != null)
                {
                    m_PlayMaker.SendEvent(m_IsOpen ? m_EventOpen : m_EventClose);
                }
            }
        }
    }
    public void RefreshCount(Int32 count,Int32 max)
    {
        // Shows count against max through the All_Progress format, for example 3 and 10.
        UIUtils.LabelShow(m_LblCount, "All_Progress",count,max);
    }
    public void OnDecomposeSuc(Callback onDecomposeSuc)
    {
        if (m_PlayMaker != null)
        {
            m_PlayMaker.SendEvent(m_EventShake);
            // Without a state machine the callback is never stored, so it never runs.
            m_OnShakeFinish = onDecomposeSuc;
        }
    }
    private void OnBinStateChange(String state)
    {
        if (state == m_EventOpen)
        {
            IsOpen = true;
        }
        else if (state == m_EventClose)
        {
            IsOpen = false;
        }
        else if (state == m_EventShake)
        {
            if (m_OnShakeFinish != null)
            {
                m_OnShakeFinish();
                m_OnShakeFinish = null;
            }
        }
    }
}
