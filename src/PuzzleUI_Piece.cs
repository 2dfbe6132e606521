/*
 * One piece covering part of a puzzle picture. When opened, the piece drops its press hint and
 * fades its background alpha by Time.deltaTime each frame, so a full fade from 1 takes about one
 * second (about 60 frames at 60 fps). At zero alpha it deactivates itself. InitPiece restores full
 * alpha and cancels any fade still running.
 */
using UnityEngine;

/// <summary>
/// 拼图界面,拼图小片
/// </summary>
public class PuzzleUI_Piece : MonoBehaviour
{
    [SerializeField] private int m_index;
    [SerializeField] private UISprite m_Background;
    [SerializeField] private TweenAlpha m_CanPress;

    private bool m_Disappear;

    public int Index
    {
        get { return m_index; }
    }

    public void InitPiece(bool show)
    {
        this.m_Disappear = false;

        Color c = this.m_Background.color;
        c.a = 1.0f;
        this.m_Background.color = c;

        this.gameObject.SetActive(show);
    }

    /// <summary>
    /// Ignored while a fade is running, so a refresh cannot bring back the hint on a piece being
    /// opened.
    /// </summary>
    public void SetPressEffect(bool show)
    {
        if (!m_Disappear)
        {
            m_CanPress.enabled = show;
            m_CanPress.gameObject.SetActive(show);
        }
    }

    public void OpenPiece()
    {
        m_Disappear = true;
        m_CanPress.enabled = false;
        m_CanPress.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (m_Disappear)
        {
            bool afterDisappear = false;

            Color c = this.m_Background.color;
            c.a -= Time.deltaTime;
            if (c.a <= 0.0f)
            {
                c.a = 0.0f;
                afterDisappear = true;
                m_Disappear = false;
            }
            this.m_Background.color = c;

            if (afterDisappear == true)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
