/*
 * Decodes the player's StarShow state: a model level byte, then m_nCanAwardTime and
 * m_ServerUnixTime as unsigned integers.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// MSG_S2C_StarShow_SyncRoleData
    /// </summary>
    public class GameMsg_S2C_StarShow_SyncRoleData : GameMsgBase
    {
        public byte m_MyModelLevel;
        public uint m_ServerUnixTime;
        public uint m_nCanAwardTime;

        public GameMsg_S2C_StarShow_SyncRoleData()
            : base(GameMsgType.MSG_S2C_StarShow_SyncRoleData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MyModelLevel = DataIn.GetByte();
            // The wire order differs from the field declaration order. The award time is read
            // before the server time, and swapping these lines would swap the values.
            m_nCanAwardTime = DataIn.GetUInt();
            m_ServerUnixTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncRoleData();
        }
    }
}
