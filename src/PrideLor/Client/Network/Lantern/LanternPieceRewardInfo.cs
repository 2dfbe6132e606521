/*
 * Decodes one piece reward in wire order: index, count, name, then icon name. Both strings default
 * to empty, so a new instance has no null names.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternPieceRewardInfo
    {
        public uint m_PieceIndex;
        public uint m_PieceCount;
        public String m_strPieceName = string.Empty;
        public String m_strPieceIconName = string.Empty;
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_PieceIndex = DataIn.GetUInt();
            m_PieceCount = DataIn.GetUInt();
            m_strPieceName = DataIn.GetPerfixString();
            m_strPieceIconName = DataIn.GetPerfixString();
        }
    }
}
