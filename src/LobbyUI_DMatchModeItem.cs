/*
 * One entry in the mode list: SetMode stores the byte as a SongMode with its name and label,
 * SetMatchApply links the panel, and a click passes both to ChooseMode.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

public class LobbyUI_DMatchModeItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeLabel;

    private LobbyUI_DMatchApply m_MatchApply;

    private SongMode m_CurMode = SongMode.None;

    private string m_CurModeName = string.Empty;

    public SongMode Mode
    {
        get { return this.m_CurMode; }
    }

    public string ModeName
    {
        get { return this.m_CurModeName; }
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    public void SetMode(byte mode, string modeName)
    {
        this.m_CurMode = (SongMode)mode;
        this.m_CurModeName = modeName;
        this.m_ModeLabel.text = modeName;
    }

    public void SetMatchApply(LobbyUI_DMatchApply apply)
    {
        this.m_MatchApply = apply;
    }

    private void OnChangeClickEvent(GameObject obj)
    {
        // Clicks on an item never linked by SetMatchApply are ignored.
        if (this.m_MatchApply != null)
            this.m_MatchApply.ChooseMode(this.m_CurMode, this.m_CurModeName);
    }
}
