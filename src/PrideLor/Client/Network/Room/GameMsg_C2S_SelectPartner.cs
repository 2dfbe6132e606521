namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The partner the player picks in a heart beat dance.
    /// </summary>
    public class GameMsg_C2S_SelectPartner : GameMsgBase
    {
        public uint m_PartnerID;

        public GameMsg_C2S_SelectPartner()
            : base(GameMsgType.MSG_C2S_SelectPartner)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_PartnerID);
            return true;
        }
    }
}
