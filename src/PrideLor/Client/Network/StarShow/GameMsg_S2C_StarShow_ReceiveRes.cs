/*
 * Decodes the reply to a single pickup: a StarShowReceiveRes result byte, then one
 * StarShowMomentReceiveInfo record read by its own doDecode.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 接机返回 MSG_S2C_StarShow_ReceiveRes
    /// 发送方式：发送给S接机请求方
    /// </summary>
    public class GameMsg_S2C_StarShow_ReceiveRes : GameMsgBase
    {
        public StarShowReceiveRes m_ReceiveRes;
        public StarShowMomentReceiveInfo m_Info;

        public GameMsg_S2C_StarShow_ReceiveRes()
            : base(GameMsgType.MSG_S2C_StarShow_ReceiveRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ReceiveRes = (StarShowReceiveRes)DataIn.GetByte();
            // The record is read whatever the result byte says, so this layout expects it to be
            // present in every reply.
            m_Info = new StarShowMomentReceiveInfo();
            m_Info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_ReceiveRes();
        }
    }
}
