/*
 * Reads the group's base info by passing the buffer to doDecodeData on a MyDanceGroupInfo created
 * up front, so the field is never null; that call alone decides how far the buffer advances.
 * CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The group's base info without profile and announcement (MyDanceGroupInfo.doDecodeData).
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupBaseInfo : GameMsgBase
    {
        public MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();

        public GameMsg_S2C_UpdateDanceGroupBaseInfo()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MyGroupInfo.doDecodeData(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupBaseInfo();
        }
    }
}
