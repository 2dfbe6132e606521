using PrideLor.Client.Common;

/// <summary>
/// A player's style on the dance stage. Dance clips are made for DefaultBpm, so a match plays them
/// at the song's BPM over it; the trail effects keep whether effects are hidden, as the match's
/// effect switch sets it.
/// </summary>
public class PlayerStageStyle : PlayerStyle
{
    private bool m_bHideTrailEffect;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Stage; }
    }

    public static int DefaultBpm
    {
        get { return 120; }
    }

    public void RefreshTrailEffect(bool hideEffect)
    {
        m_bHideTrailEffect = hideEffect;
    }
}
