/*
 * Server message that forwards its body to FestivalWishInfo.doDecode on m_Wish and always reports
 * success; CreateMsg returns a new instance ready to decode.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Its body is the festival wish.
    /// </summary>
    public class GameMsg_S2C_GetFestivalWishInfoSuc : GameMsgBase
    {
        public FestivalWishInfo m_Wish = new FestivalWishInfo();

        public GameMsg_S2C_GetFestivalWishInfoSuc()
            : base(GameMsgType.MSG_S2C_GetFestivalWishInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Wish.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalWishInfoSuc();
        }
    }
}
