namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// One paired action of the couple animation table, the boy's clip and the girl's, played
    /// together.
    /// </summary>
    public class CoupleAnimationInfo
    {
        public string m_BoyAniName = string.Empty;
        public string m_GirlAniName = string.Empty;
    }
}
