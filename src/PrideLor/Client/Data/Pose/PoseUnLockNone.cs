/*
 * Defines the unlock conditions a pose can have. PoseUnLockInfoBase sets the contract: Load reads
 * the condition's own payload, and TotalCount reports the amount needed. UnlockType is set by the
 * creator, not by Load. PoseUnLockNone needs nothing, PoseUnLockByModelLevel needs a level, and
 * PoseUnlockByItem needs a list of item rewards whose counts are added up. Each class has a static
 * CreateInstance that PoseUnLockInfoMgr registers as its factory.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Pose
{
    public class PoseUnLockNone : PoseUnLockInfoBase
    {
        public PoseUnLockNone()
        { }

        public override uint TotalCount
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns false on a null or closed stream, without reading anything.
        /// </summary>
        public override bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // The uint is read and discarded so the stream stays aligned with the next field,
                // even though this type stores nothing.
                file.ReadUInt();
                return true;
            }
            return false;
        }

        public static PoseUnLockInfoBase CreateInstance()
        {
            return new PoseUnLockNone();
        }
    }

    public class PoseUnLockByModelLevel : PoseUnLockInfoBase
    {
        private uint m_Level;

        public PoseUnLockByModelLevel()
        {

        }

        public override uint TotalCount
        {
            get
            {
                return m_Level;
            }
        }

        /// <summary>
        /// The single uint is both the stored level and the TotalCount; a value of 5 gives a
        /// TotalCount of 5.
        /// </summary>
        public override bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                m_Level = file.ReadUInt();
                return true;
            }
            return false;
        }

        public static PoseUnLockInfoBase CreateInstance()
        {
            return new PoseUnLockByModelLevel();
        }
    }

    public class PoseUnlockByItem : PoseUnLockInfoBase
    {
        /// <summary>
        /// m_RequireItem and m_ItemIdList stay in step: entry i of the ID list is the ItemId of
        /// entry i of the reward list.
        /// </summary>
        private System.Collections.Generic.List<PrideLor.Client.Data.Item.CItemReward> m_RequireItem;
        private System.Collections.Generic.List<uint> m_ItemIdList;
        private ushort m_nTotalCount;

        public PoseUnlockByItem()
        {

        }

        /// <summary>
        /// 解锁道具列表
        /// </summary>
        public System.Collections.Generic.List<PrideLor.Client.Data.Item.CItemReward> RequireItemList
        {
            get
            {
                return m_RequireItem;
            }
        }

        public override uint TotalCount
        {
            get
            {
                return m_nTotalCount;
            }
        }

        public System.Collections.Generic.List<uint> ItemIdList
        {
            get
            {
                return m_ItemIdList;
            }
        }

        /// <summary>
        /// The payload is a ushort count followed by that many CItemReward records. All three
        /// fields are reset first, so a repeated Load replaces the earlier data. A count of 0
        /// leaves empty lists and a TotalCount of 0.
        /// </summary>
        public override bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                PrideLor.Client.Data.Item.CItemReward itemReward = null;
                m_RequireItem = new System.Collections.Generic.List<PrideLor.Client.Data.Item.CItemReward>();
                m_ItemIdList = new System.Collections.Generic.List<uint>();
                m_nTotalCount = 0;
                ushort usNum = file.ReadUShort();
                for (ushort i = 0; i < usNum; i++)
                {
                    itemReward = new PrideLor.Client.Data.Item.CItemReward();
                    itemReward.Load(file);

                    m_RequireItem.Add(itemReward);
                    m_ItemIdList.Add(itemReward.ItemId);
                    // Counts are added up, so rewards with counts 2 and 3 give a TotalCount of 5.
                    // The sum is held in a ushort, so in an unchecked context a total above 65535
                    // wraps around.
                    m_nTotalCount += itemReward.Count;
                }

                return true;
            }
            return false;
        }

        public static PoseUnLockInfoBase CreateInstance()
        {
            return new PoseUnlockByItem();
        }
    }

    /// <summary>
    /// Base type for unlock conditions; subclasses read their own payload in Load and report the
    /// required amount through TotalCount.
    /// </summary>
    public abstract class PoseUnLockInfoBase : IXQFileLoadable
    {
        public abstract bool Load(PrideLor.Client.Common.XQFileStream file);

        public abstract uint TotalCount
        {
            get;
        }

        protected PoseUnLockInfoBase()
        {

        }

        /// <summary>
        /// Stays at the enum's default value until PoseUnLockInfoMgr assigns it after creation.
        /// </summary>
        private PoseUnlockType m_UnlockType;

        public PoseUnlockType UnlockType
        {
            get
            {
                return m_UnlockType;
            }
            set
            {
                m_UnlockType = value;
            }
        }
    }
}
