/*
 * Notice that lists reset shop indices. doDecode fills m_ResetIndexArr through GetArray, with
 * GetUInt as the reader for each element.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器通知刷新了部分物品
    /// </summary>
    public class GameMsg_S2C_DanceGroupShopItemReset : GameMsgBase
    {
        public uint[] m_ResetIndexArr;

        public GameMsg_S2C_DanceGroupShopItemReset()
            : base(GameMsgType.MSG_S2C_DanceGroupShopItemReset)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer returns false and leaves the array unchanged.
            if (DataIn != null)
            {
                m_ResetIndexArr = DataIn.GetArray<uint>(NetReadBuffer.GetUInt);
                return true;
            }
            return false;
        }
    }
}
