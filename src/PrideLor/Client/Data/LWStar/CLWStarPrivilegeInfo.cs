using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// A star privilege: its name and texts, the charm level that unlocks it, the uses a day, what
    /// a use costs, the effects on the star and on the others, the kinds of target, and the
    /// rewards for a boy and for a girl. IsUnLock is set for the star's charm level by
    /// CLWStarDataMgr.SortPrivilegeData.
    /// </summary>
    public class CLWStarPrivilegeInfo
    {
        public byte PrivilegeID;
        public string Name = string.Empty;
        public string Introduction = string.Empty;
        /// <summary>
        /// The text of a used privilege in the star's event list: {0} the user's name, {1} the join limit.
        /// </summary>
        public string Event = string.Empty;
        public byte UnLockCharmLevel;
        public int UseTimes;
        public List<CItemReward> Consumes = new List<CItemReward>();
        public Dictionary<byte, int> SelfEffect;
        public Dictionary<byte, int> OtherEffect;
        public List<byte> TargetTypeList = new List<byte>();
        public List<CItemReward> MaleRewards = new List<CItemReward>();
        public List<CItemReward> FemaleRewards = new List<CItemReward>();
        public bool IsUnLock;

        public List<CItemReward> GetRewardInfo(Sex_Type sex)
        {
            return sex == Sex_Type.Male ? MaleRewards : FemaleRewards;
        }
    }
}
