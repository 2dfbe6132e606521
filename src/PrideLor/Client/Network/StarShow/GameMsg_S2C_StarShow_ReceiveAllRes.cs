/*
 * Decodes the reply to picking up all friends: a 16-bit count followed by that many
 * StarShowMomentReceiveInfo records, each reading its own fields.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 接受所有结果 MSG_S2C_StarShow_ReceiveAllRes
    /// </summary>
    public class GameMsg_S2C_StarShow_ReceiveAllRes : GameMsgBase
    {
        public StarShowMomentReceiveInfo[] m_InfoArr;

        public GameMsg_S2C_StarShow_ReceiveAllRes()
            : base(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            int infoLen = DataIn.GetUShort();
            // Each slot gets a new object before decoding, so the array never holds null; count 0
            // gives an empty array.
            m_InfoArr = new StarShowMomentReceiveInfo[infoLen];
            for (ushort i = 0; i < m_InfoArr.Length; ++i)
            {
                m_InfoArr[i] = new StarShowMomentReceiveInfo();
                m_InfoArr[i].doDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_ReceiveAllRes();
        }
    }
}
