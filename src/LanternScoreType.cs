/// <summary>
/// Missing from the first commit and written from LanternScoreItem, which maps a rank target's
/// masks to sprites with it; in the order it names them.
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
