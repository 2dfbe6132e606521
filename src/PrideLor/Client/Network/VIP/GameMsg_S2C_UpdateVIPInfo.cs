/*
 * Decodes the player's updated VIP info by handing the whole buffer to a CVIPInfo, which reads its
 * own fields.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The player's new membership info.
    /// </summary>
    public class GameMsg_S2C_UpdateVIPInfo : GameMsgBase
    {
        /// <summary>
        /// It is created up front, so decoding fills an existing object and the field is not null
        /// before decode.
        /// </summary>
        public CVIPInfo m_vipInfo = new CVIPInfo();

        public GameMsg_S2C_UpdateVIPInfo()
            : base(GameMsgType.MSG_S2C_UpdateVIPInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_vipInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateVIPInfo();
        }
    }
}
