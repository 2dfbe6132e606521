/*
 * Server message whose body is decoded in place into m_CDKey by CDKeyActivityInfo.doDecode;
 * doDecode always returns true and CreateMsg returns a fresh instance.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Its body is the CD key activity.
    /// </summary>
    public class GameMsg_S2C_GetCDKeyInfoSuc : GameMsgBase
    {
        public CDKeyActivityInfo m_CDKey = new CDKeyActivityInfo();

        public GameMsg_S2C_GetCDKeyInfoSuc()
            : base(GameMsgType.MSG_S2C_GetCDKeyInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CDKey.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCDKeyInfoSuc();
        }
    }
}
