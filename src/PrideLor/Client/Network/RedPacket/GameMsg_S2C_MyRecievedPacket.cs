/*
 * Server reply with no fields of its own; its decoding is entirely inherited from
 * GameMsg_S2C_RedPacket.
 */
namespace PrideLor.Client.Network.RedPacket
{
    /// <summary>
    /// 显示我接到的红包信息接口
    /// </summary>
    public class GameMsg_S2C_MyRecievedPacket : GameMsg_S2C_RedPacket
    {
        public GameMsg_S2C_MyRecievedPacket() : base(GameMsgType.MSG_S2C_MyRecievedPacket)
        {

        }
    }
}
