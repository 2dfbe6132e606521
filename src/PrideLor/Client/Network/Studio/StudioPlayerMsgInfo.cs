using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// One player of a studio as the server sends it, with the seat, host flag and ready state, and
    /// the clothes and genes the character is built from.
    /// </summary>
    public class StudioPlayerMsgInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public byte m_nSex;
        public byte m_nSkin;
        public byte m_nPosition;
        public bool m_bHost;
        public byte m_nState;
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            m_nPosition = DataIn.GetByte();
            m_bHost = DataIn.GetBool();
            m_nState = DataIn.GetByte();
            byte[] itemBytes = DataIn.GetFixLenBytes();
            if (itemBytes != null)
            {
                m_ItemPacket = new NetReadBuffer(itemBytes);
            }
            byte[] geneBytes = DataIn.GetFixLenBytes();
            if (geneBytes != null)
            {
                m_GenePacket = new NetReadBuffer(geneBytes);
            }
        }

        /// <summary>
        /// Sex 1 is a boy, as in the other rooms' player records.
        /// </summary>
        public BriefAttr GetBriefAttr()
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = m_nRoleID;
            attr.m_strRoleName = m_strRoleName;
            attr.m_bIsBoy = m_nSex == (byte)Sex_Type.Male;
            attr.m_nSkinColor = m_nSkin;
            return attr;
        }
    }
}
