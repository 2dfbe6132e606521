/*
 * Decodes a server failure reply that holds a single uint error ID. CreateMsg gives a new empty
 * instance, and doDecode reports success once the ID is read.
 */
namespace PrideLor.Client.Network.Charge
{
    public class GameMsg_S2C_GetLongActingRechargeFail : GameMsgBase
    {
        public uint m_ErrorID;

        public GameMsg_S2C_GetLongActingRechargeFail() : base(GameMsgType.MSG_S2C_GetLongActingRechargeFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeFail();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_ErrorID = DataIn.GetUInt();
            return true;
        }
    }
}
