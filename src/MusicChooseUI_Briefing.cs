/*
 * Shows the mode, scene and song names, and scrolls the song name right to left when it is wider
 * than the clipping panel. UpdateSong measures the text and picks static or scrolling mode, and
 * Update animates the label while scrolling is on.
 */
using UnityEngine;

public class MusicChooseUI_Briefing : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeName;
    [SerializeField]
    private UILabel m_SceneName;
    [SerializeField]
    private UILabel m_SongName;
    [SerializeField]
    private UIPanel m_CullingPanel;

    private bool m_IsMoveSongName;
    /// <summary>
    /// Time the current scroll pass started; the Lerp factor grows with the time elapsed since
    /// then.
    /// </summary>
    private float m_StrTime = 0;
    private int m_SongNameWidth;
    [SerializeField] private float m_MoveSpeed = 0.0002f;
    [SerializeField]
    private Vector3 m_VecStatic = new Vector3(-5, 0, -5);
    [SerializeField]
    private Vector3 m_VecDynamic = new Vector3(-85, 0, -5);
    private float m_SpaceLine = 50;
    private Vector3 mTempPos = Vector3.zero;

    public void UpdateMode(string mode)
    {
        m_ModeName.text = mode;
    }

    public void UpdateScene(string scene)
    {
        m_SceneName.text = scene;
    }

    public void UpdateSong(string song)
    {
        if (m_SongName == null || m_CullingPanel == null)
            return;

        m_SongName.text = song;
        // Printed width in local units: the font's width times the label's x scale, rounded up.
        m_SongNameWidth = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_SongName.text, false, UIFont.SymbolStyle.None).x * m_SongName.cachedTransform.localScale.x);
        m_SongName.lineWidth = m_SongNameWidth + 20;
        // clipRange.z is the panel's clip width; e.g. a 300-wide name in a 200-wide clip scrolls.
        if (m_SongNameWidth > m_CullingPanel.clipRange.z)
        {
            m_IsMoveSongName = true;
            m_SongName.pivot = UIWidget.Pivot.Left;
            m_SongName.cachedTransform.localPosition = m_VecDynamic;
            m_StrTime = Time.time;
        }
        else
        {
            m_IsMoveSongName = false;
            m_SongName.pivot = UIWidget.Pivot.Center;
            m_SongName.cachedTransform.localPosition = m_VecStatic;
        }
    }

    //字符串移动动画
    private void AnimMoveSongName()
    {
        // Each frame lerps from where the label already is toward a point past the end of the
        // text, so the motion eases as well as speeding up over time.
        mTempPos.x = Mathf.Lerp(m_SongName.cachedTransform.localPosition.x, 
            (m_VecDynamic.x - m_SongName.lineWidth - m_SpaceLine), (Time.time - m_StrTime) * m_MoveSpeed);   
        mTempPos.y = 0;
        mTempPos.z = -5f;        
        m_SongName.cachedTransform.localPosition = mTempPos;
        // Once the label has travelled its full width to the left, it jumps to the right edge and
        // the pass restarts; e.g. with x -85 and width 300 it wraps at -385 and restarts at
        // -85+200 = 115.
        if (m_SongName.cachedTransform.localPosition.x <= (m_VecDynamic.x - m_SongNameWidth))
        {
            mTempPos.x = m_CullingPanel.clipRange.z;
            mTempPos.y = 0;
            mTempPos.z = 0;
            m_SongName.cachedTransform.localPosition = m_VecDynamic + mTempPos;
            m_StrTime = Time.time;
        }
    }

    private void Update()
    {
        if (m_IsMoveSongName)
        {
            AnimMoveSongName();
        }
    }
}
