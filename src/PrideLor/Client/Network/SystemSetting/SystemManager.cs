using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.SystemSetting
{
    /// <summary>
    /// The system settings the server sends with the role (the "SystemSetting" block of the
    /// create-role message), kept until the connection is dropped. A switch the server did not name
    /// is off.
    /// </summary>
    public class SystemManager
    {
        private static SystemManager s_SysMgr = new SystemManager();

        private Dictionary<FunctionSwitch, bool> m_FunctionState = new Dictionary<FunctionSwitch, bool>();
        private List<byte> m_ExperienceClothTypes = new List<byte>();

        public bool m_RechargeOpen;
        public bool m_FirstRechargeOpen;
        public PlayerMoveType m_DefPlayerMoveType = PlayerMoveType.Walk;
        public uint m_ExperienceCard;
        public ushort m_ExperienceMaxUsedTime;
        public uint m_MinIntiForMarry;
        public int m_nUpdateLBSPosInterval;
        public List<string> m_LoadingAD = new List<string>();

        public static SystemManager SysMgr
        {
            get { return s_SysMgr; }
        }

        public bool GetFunctionState(FunctionSwitch function)
        {
            bool open;
            return m_FunctionState.TryGetValue(function, out open) && open;
        }

        public bool IsExperienceClothType(byte clothType)
        {
            return m_ExperienceClothTypes.Contains(clothType);
        }

        /// <summary>
        /// The block: a ushort count of (switch byte, open bool) pairs; the recharge and first
        /// recharge flags; the default move type byte; the experience card's item type, its most
        /// uses and a ushort count of the cloth type bytes it serves; the intimacy a marriage needs;
        /// the seconds between LBS position reports.
        /// </summary>
        public void LoadSystemSetInfo(NetReadBuffer DataIn)
        {
            DestroySysData();
            if (DataIn == null)
            {
                return;
            }
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FunctionSwitch function = (FunctionSwitch)DataIn.GetByte();
                m_FunctionState[function] = DataIn.GetBool();
            }
            m_RechargeOpen = DataIn.GetBool();
            m_FirstRechargeOpen = DataIn.GetBool();
            m_DefPlayerMoveType = (PlayerMoveType)DataIn.GetByte();
            m_ExperienceCard = DataIn.GetUInt();
            m_ExperienceMaxUsedTime = DataIn.GetUShort();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_ExperienceClothTypes.Add(DataIn.GetByte());
            }
            m_MinIntiForMarry = DataIn.GetUInt();
            m_nUpdateLBSPosInterval = DataIn.GetInt();
        }

        /// <summary>
        /// Back to nothing received: every switch off, the defaults above.
        /// </summary>
        public void DestroySysData()
        {
            m_FunctionState.Clear();
            m_ExperienceClothTypes.Clear();
            m_RechargeOpen = false;
            m_FirstRechargeOpen = false;
            m_DefPlayerMoveType = PlayerMoveType.Walk;
            m_ExperienceCard = 0;
            m_ExperienceMaxUsedTime = 0;
            m_MinIntiForMarry = 0;
            m_nUpdateLBSPosInterval = 0;
        }
    }
}
