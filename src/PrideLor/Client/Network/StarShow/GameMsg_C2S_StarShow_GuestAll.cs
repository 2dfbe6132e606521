/*
 * Requests visits to all friends at once. Unlike the single-friend request it names no friend, so
 * the encoded body stays empty.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 探访所有好友 MSG_C2S_StarShow_GuestAll
    /// </summary>
    public class GameMsg_C2S_StarShow_GuestAll : GameMsgBase
    {

        public GameMsg_C2S_StarShow_GuestAll()
            : base(GameMsgType.MSG_C2S_StarShow_GuestAll)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
