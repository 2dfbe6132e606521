/*
 * Decodes the result of an instant completion: a StarShowQuickFinishRes byte and the agenda
 * entry's string id, read with GetPerfixString. ToString joins both for logs.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 立即完成返回 MSG_S2C_StarShow_QuickFinishRes
    /// </summary>
    public class GameMsg_S2C_StarShow_QuickFinishRes : GameMsgBase
    {
        public StarShowQuickFinishRes m_QuickFinishRes;
        public string m_StrId;

        public GameMsg_S2C_StarShow_QuickFinishRes()
            : base(GameMsgType.MSG_S2C_StarShow_QuickFinishRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuickFinishRes = (StarShowQuickFinishRes)DataIn.GetByte();
            m_StrId = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_QuickFinishRes();
        }

        public override string ToString()
        {
            // Before doDecode runs, m_StrId is null, and the string concatenation prints it as
            // empty text.
            return "m_QuickFinishRes:" + m_QuickFinishRes
                + ",m_StrId:" + m_StrId;
        }
    }
}
