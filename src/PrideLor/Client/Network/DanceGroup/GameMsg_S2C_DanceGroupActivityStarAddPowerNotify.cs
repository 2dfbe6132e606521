/*
 * Decodes a server notice in fixed order: a uint role id, a length-prefixed role name, a ushort
 * star level, then a uint current value.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A member added power: who, the star level and the power now.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarAddPowerNotify : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        /// <summary>
        /// A ushort, unlike the uint current value, so the level tops out at 65535.
        /// </summary>
        public ushort m_nStarLevel;
        public uint m_nCurrentValue;

        public GameMsg_S2C_DanceGroupActivityStarAddPowerNotify()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify)
        {
        }

        /// <summary>
        /// The reads must keep the wire order. Every field is read unconditionally, and the method
        /// always returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nStarLevel = DataIn.GetUShort();
            m_nCurrentValue = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarAddPowerNotify();
        }
    }
}
