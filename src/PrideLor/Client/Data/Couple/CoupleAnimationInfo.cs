namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Missing from the first commit and written from its callers: one paired action of the couple
    /// animation table, the boy's clip and the girl's, played together.
    /// </summary>
    public class CoupleAnimationInfo
    {
        public string m_BoyAniName = string.Empty;
        public string m_GirlAniName = string.Empty;
    }
}
