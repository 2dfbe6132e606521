/*
 * Decodes the server's list of changed mall goods. doDecode reads a ushort count, then lets each
 * new MallGood read its own fields from the same buffer. Each good must use up exactly its own
 * bytes, or the next one reads from the wrong place.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The mall's goods changed while open: a ushort count, then each changed good.
    /// </summary>
    public class GameMsg_S2C_MALLAction_RefreshInfoRes : GameMsgBase
    {
        /// <summary>
        /// Goods are only appended. Each instance made by CreateMsg starts empty, so it holds one
        /// message's goods.
        /// </summary>
        public List<MallGood> m_UpdateMallInfo = new List<MallGood>();

        public GameMsg_S2C_MALLAction_RefreshInfoRes()
            : base(GameMsgType.MSG_S2C_MALLAction_RefreshInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort cnt = DataIn.GetUShort();
            // A count of 0 leaves the list empty. The ushort loop index can reach any count up to
            // 65535.
            for (ushort i = 0; i < cnt; i++)
            {
                MallGood good = new MallGood();
                good.doDecode(DataIn);
                m_UpdateMallInfo.Add(good);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MALLAction_RefreshInfoRes();
        }
    }
}
