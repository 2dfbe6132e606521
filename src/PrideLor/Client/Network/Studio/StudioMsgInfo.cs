using System.Collections.Generic;

namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The whole studio as the server sends it on entering: its id, name and theme, state,
    /// backdrop, time left, the group actions already bought and the players inside.
    /// </summary>
    public class StudioMsgInfo
    {
        public uint m_nStudioID;
        public string m_strStudioName = string.Empty;
        public byte m_nStudioType;
        public byte m_nStudioState;
        public byte m_nCurtainID;
        public int m_nRemainTime;
        public List<byte> m_OwnedGroupActions = new List<byte>();
        public List<StudioPlayerMsgInfo> m_PlayerList = new List<StudioPlayerMsgInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStudioID = DataIn.GetUInt();
            m_strStudioName = DataIn.GetPerfixString();
            m_nStudioType = DataIn.GetByte();
            m_nStudioState = DataIn.GetByte();
            m_nCurtainID = DataIn.GetByte();
            m_nRemainTime = DataIn.GetInt();
            ushort actionCount = DataIn.GetUShort();
            for (int i = 0; i < actionCount; i++)
            {
                m_OwnedGroupActions.Add(DataIn.GetByte());
            }
            ushort playerCount = DataIn.GetUShort();
            for (int i = 0; i < playerCount; i++)
            {
                StudioPlayerMsgInfo player = new StudioPlayerMsgInfo();
                player.doDecode(DataIn);
                m_PlayerList.Add(player);
            }
        }
    }
}
