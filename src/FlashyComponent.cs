/*
 * Scrolls a single-line label from right to left across its clipping panel and pauses between
 * passes, like a marquee. SetContent sets the text and computes the label width and the start
 * position. OnUpdate, which a caller must drive with the frame's delta time, moves the label and
 * restarts a pass when the distance left runs out.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FlashyComponent : MonoBehaviour
{
    [SerializeField]
    private UILabel m_labelContent;

    [SerializeField]
    private float m_fSpeed = 20f;

    [SerializeField]
    private float m_fFontScale = 20f;

    [SerializeField]
    private Color m_cFontColor = Color.white;

    [SerializeField]
    private float m_Space = 5f;

    [SerializeField]
    private float m_TimeInterval = 3f;
    /// <summary>
    /// Padding put between joined strings, m_Space spaces long.
    /// </summary>
    private string m_fillChar;
    /// <summary>
    /// Distance left in the current pass; zero or less means the next update starts a new pass.
    /// </summary>
    private float m_fDeltaWidth;
    private float m_fLineWidth;
    private bool m_HasInit;
    private float m_fOffset;
    /// <summary>
    /// Seconds of pause left after a pass; while it is positive, updates only count it down.
    /// </summary>
    private float m_fTempInterarval;
    private Vector3 m_vTempVec = Vector3.zero;
    private Vector3 m_vContentLocalPos = Vector3.zero;

    public void OnUpdate(float deltaTime)
    {
        if(!this.gameObject.activeSelf || 
            null == (this.m_labelContent) || 
            null == (this.m_labelContent.panel))
        {
            return;
        }

        if(this.m_fTempInterarval > 0)
        {            
            this.m_fTempInterarval -= deltaTime;
            return;
        }

        if(this.m_fDeltaWidth > 0)
        {
            this.m_fOffset = this.m_fSpeed * deltaTime;
            this.m_vTempVec = this.m_labelContent.cachedTransform.localPosition;
            this.m_vTempVec.x = this.m_labelContent.cachedTransform.localPosition.x - m_fOffset;
            this.m_labelContent.cachedTransform.localPosition = this.m_vTempVec;
            this.m_fDeltaWidth = this.m_fDeltaWidth - this.m_fOffset;
            if(this.m_fDeltaWidth <= 0)
            {
                this.m_fTempInterarval = this.m_TimeInterval;
            }
        }
        else if(this.m_fLineWidth > 0)
        {            
            this.m_vTempVec = this.m_labelContent.cachedTransform.localPosition;
            this.m_vTempVec.x = this.m_vContentLocalPos.x;
            this.m_labelContent.cachedTransform.localPosition = this.m_vTempVec;
            // Example: clipRange.z 400 and line width 200 give a start x of 300 and a pass of 600,
            // so at speed 20 the label reaches x = -300 after 30 seconds, then pauses for
            // m_TimeInterval.
            this.m_fDeltaWidth = this.m_fLineWidth + this.m_labelContent.panel.clipRange.z;
        }
    }

    public void SetContent(string content)
    {
        if (!m_HasInit)
        {
            m_labelContent.cachedTransform.localScale = new Vector3(m_fFontScale, m_fFontScale, 1f);
            m_labelContent.color = m_cFontColor;
            m_HasInit = true;
        }
        m_labelContent.text = content;
        Vector2 lineWidth = m_labelContent.relativeSize;
        m_fLineWidth = lineWidth.x * m_labelContent.cachedTransform.localScale.x;
        m_fDeltaWidth = 0f;
        m_vContentLocalPos = m_labelContent.cachedTransform.localPosition;
        // The start x is half of clipRange.z plus the line width; resetting m_fDeltaWidth to zero
        // makes the next update begin a fresh pass from there.
        m_vContentLocalPos.x = (m_labelContent.panel.clipRange.z + m_fLineWidth) * 0.5f;
    }

    public void SetContent(List<string> contents)
    {
        m_fillChar = this.GetFillChar();
        if (null != contents)
        {
            StringBuilder tempBuilder = new StringBuilder();
            for (int i = 0; i < contents.Count; ++i)
            {
                // The fill goes only before odd-indexed strings: [a, b, c, d] gives a, fill, b, c,
                // fill, d. A null list leaves the text unchanged.
                if (i % 2 == 1)
                {
                    tempBuilder.Append(m_fillChar);
                }
                tempBuilder.Append(contents[i]);
            }
            this.SetContent(tempBuilder.ToString());
        }
    }

    string GetFillChar()
    {
        StringBuilder builder = new StringBuilder();
        string fillChar = " ";
        // The loop runs while i is below the float m_Space, so 5 gives five spaces and 5.5 gives
        // six.
        for (int i = 0; i < m_Space; ++i)
        {
            builder.Append(fillChar);
        }
        
        return builder.ToString();

    }
}
