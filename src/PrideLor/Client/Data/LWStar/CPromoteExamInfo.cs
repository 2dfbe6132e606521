using System.Collections.Generic;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// One promotion exam: its name, text and NPC, the charm levels it promotes to and the ways
    /// for each.
    /// </summary>
    public class CPromoteExamInfo
    {
        public byte PromotionID;
        public string PromotionName = string.Empty;
        public string Introdoction = string.Empty;
        public CNPCData NPCData;
        public List<byte> PromoteWayList = new List<byte>();
        public List<CPromoteWay> PromotionDetailList = new List<CPromoteWay>();
    }
}
