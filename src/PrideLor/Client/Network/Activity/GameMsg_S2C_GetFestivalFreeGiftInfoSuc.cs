/*
 * Server message whose body is decoded in place by FestivalFreeGiftInfo.doDecode into m_FreeGift;
 * doDecode always returns true and CreateMsg returns a fresh, undecoded instance.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Its body is the festival free gifts.
    /// </summary>
    public class GameMsg_S2C_GetFestivalFreeGiftInfoSuc : GameMsgBase
    {
        public FestivalFreeGiftInfo m_FreeGift = new FestivalFreeGiftInfo();

        public GameMsg_S2C_GetFestivalFreeGiftInfoSuc()
            : base(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FreeGift.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalFreeGiftInfoSuc();
        }
    }
}
