/// <summary>
/// The ranks of a lantern rank target, with which LanternScoreItem maps a target's masks to
/// sprites; numbered in the order it names them.
/// </summary>
public enum LanternScoreType
{
    Rank_S,
    Rank_A,
    Rank_B,
    Rank_C,
    Rank_SS,
    Rank_SSS,
}
