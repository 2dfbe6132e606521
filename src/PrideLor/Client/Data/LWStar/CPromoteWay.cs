using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// One way to be promoted to a charm level: the challenge (dance against an NPC, or a theme of
    /// clothes), what it costs, the NPC and the score to beat, and the song, scene, mode and
    /// level of the match. PromoteType 1 plays with the player's own role, 2 with the NPC's.
    /// </summary>
    public class CPromoteWay
    {
        public byte CharmLevel;
        public ELWStarChallengeType ChallengeType;
        public byte PromoteType;
        public string PromotionContent = string.Empty;
        public byte ConsumCurrencyType;
        public int ConsumCurrencyValue;
        public List<CItemReward> ConsumItemList = new List<CItemReward>();
        public List<string> ThemeList = new List<string>();
        public uint NPCIndex;
        public int TargetScore;
        public int MusicID;
        public byte SceneID;
        public byte ModeID;
        public byte LevelID;
    }
}
