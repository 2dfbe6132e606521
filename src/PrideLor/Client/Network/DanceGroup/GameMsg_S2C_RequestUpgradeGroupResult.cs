namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result of upgrading the dance group (0: done; else a tips number), the new level and the
    /// new resource caps.
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeGroupResult : GameMsgBase
    {
        public byte m_nResult;
        public ushort m_nCurLevel;
        public uint m_nNewMaxResA;
        public uint m_nNewMaxResB;
        public uint m_nNewMaxResC;

        public GameMsg_S2C_RequestUpgradeGroupResult()
            : base(GameMsgType.MSG_S2C_RequestUpgradeGroupResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_nCurLevel = DataIn.GetUShort();
            m_nNewMaxResA = DataIn.GetUInt();
            m_nNewMaxResB = DataIn.GetUInt();
            m_nNewMaxResC = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeGroupResult();
        }
    }
}
