/*
 * Reads the server's reply when creating a studio fails; the body holds one error byte and nothing
 * else.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Creating a studio failed; the code is a CreateStudioError.
    /// </summary>
    public class GameMsg_S2C_CreateStudioFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_CreateStudioFail() : base(GameMsgType.MSG_S2C_CreateStudioFail) { }

        /// <summary>
        /// Takes the one byte as it comes and returns true whatever its value is.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateStudioFail();
        }
    }
}
