/*
 * Decodes a friend's invitation to a lantern stage: who is inviting, their VIP state, and which
 * stage.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// A friend invites the main player to a lantern stage.
    /// </summary>
    public class GameMsg_S2C_GetLanternRequest : GameMsgBase
    {
        public uint m_InviterId;
        public string m_InviterName = string.Empty;
        public bool m_IsVIP;
        public ushort m_VIPLevel;
        public bool m_IsMainStage;
        public byte m_ZoneIndex;
        public byte m_StageIndex;
        public string m_ZoneName = string.Empty;

        public GameMsg_S2C_GetLanternRequest()
            : base(GameMsgType.MSG_S2C_GetLanternRequest)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The order is inviter id, name, VIP flag and level, the main-or-themed flag, the zone
            // and stage bytes, and the zone name last.
            m_InviterId = DataIn.GetUInt();
            m_InviterName = DataIn.GetPerfixString();
            m_IsVIP = DataIn.GetBool();
            // m_VIPLevel is read even when m_IsVIP is false, because the message always carries
            // both fields.
            m_VIPLevel = DataIn.GetUShort();
            m_IsMainStage = DataIn.GetBool();
            m_ZoneIndex = DataIn.GetByte();
            m_StageIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternRequest();
        }
    }
}
