/*
 * Describes one toast: its text, delay, position, offset and a finish callback.
 */
using UnityEngine;

namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class ToastTipInfo
            {
                public string m_Tips = string.Empty;
                public float m_Delay = 0;
                public ToastPos m_TipsPos = ToastPos.Default;
                public Vector2 m_TipsOffset = Vector2.zero;
                public OnFinishToast m_OnFinishToast = null;

                public ToastTipInfo(string tips, float delay)
                {
                    m_Tips = tips;
                    m_Delay = delay;
                    // The constructor takes only text and delay; position, offset and callback
                    // start at Default, zero and null and must be set afterwards to differ.
                    m_TipsPos = ToastPos.Default;
                    m_TipsOffset = Vector2.zero;
                    m_OnFinishToast = null;
                }
            }
        }
    }
}
