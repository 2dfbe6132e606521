/*
 * Server message that hands its whole body to FestivalBlessInfo.doDecode, which replaces the
 * blessing lists on m_Bless; CreateMsg returns a new instance with empty lists.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Its body is the festival blessings.
    /// </summary>
    public class GameMsg_S2C_GetFestivalBlessInfoSuc : GameMsgBase
    {
        public FestivalBlessInfo m_Bless = new FestivalBlessInfo();

        public GameMsg_S2C_GetFestivalBlessInfoSuc()
            : base(GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Bless.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFestivalBlessInfoSuc();
        }
    }
}
