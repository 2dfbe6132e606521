/*
 * Decodes a failed agenda refresh. The payload is a StarShowRefreshFailed reason byte, the boolean
 * m_HasFree and the unsigned 16-bit m_nPayCount, read in that order.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 刷新失败 MSG_S2C_StarShow_RefreshFailed
    /// </summary>
    public class GameMsg_S2C_StarShow_RefreshFailed : GameMsgBase
    {
        public StarShowRefreshFailed m_FailedRes;
        public bool m_HasFree;
        public ushort m_nPayCount;

        public GameMsg_S2C_StarShow_RefreshFailed()
            : base(GameMsgType.MSG_S2C_StarShow_RefreshFailed)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The byte is cast without a range check, so a value outside the enum is stored as a
            // bare number.
            m_FailedRes = (StarShowRefreshFailed)DataIn.GetByte();
            m_HasFree = DataIn.GetBool();
            m_nPayCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_RefreshFailed();
        }
    }
}
