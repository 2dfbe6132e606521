namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// One charm level of a star: the charm value it needs, the title it gives, the medals a day
    /// and the item they are, how many people may like the star, and whether its promotion match
    /// has several rounds.
    /// </summary>
    public class CLWStarCharmInfo
    {
        public byte CharmLevel;
        public int CharmValue;
        public uint TitleID;
        public int DailyMedal;
        public int PeopleLimit;
        public bool IsMultiMatch;
        public uint ExchangeNeedItemType;
    }
}
