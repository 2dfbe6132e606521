/*
 * Decodes the notice that a friend has given the main player vitality.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// A friend gave the main player vitality: who, and how much.
    /// </summary>
    public class GameMsg_S2C_GiveVitToFriendNotice : GameMsgBase
    {
        public uint m_nRoleId;
        public string m_RoleName = string.Empty;
        public uint m_nGetVitNum;

        public GameMsg_S2C_GiveVitToFriendNotice()
            : base(GameMsgType.MSG_S2C_GiveVitToFriendNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The role id comes first, then the name, then the amount; because the name sits
            // between the two uints, it has to be read before m_nGetVitNum.
            m_nRoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_nGetVitNum = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GiveVitToFriendNotice();
        }
    }
}
