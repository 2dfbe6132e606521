/*
 * Decodes a couple member's profile from the server: CouplePlayerInfo reads the role's basic
 * fields, hands the buffer to its embedded CoupleInfo, then keeps two byte blobs as separate read
 * buffers for later decoding.
 */
using PrideLor.Client;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Couple
{
    public class CouplePlayerInfo
    {
        public uint m_nRoleID;					        //玩家角色ID
        public byte m_nRoleSex;					        //玩家角色性别
        public string m_strRoleName = string.Empty;         //玩家角色名称
        public byte m_nRoleSkin = 1;				    //角色皮肤
        public byte m_nDanceGroupPos;			        //角色团队职务
        public string m_strDanceGroup = string.Empty;       //角色团队名
        /// <summary>
        /// Wraps the outfit blob in its own NetReadBuffer; left unchanged by DoDecode when the blob
        /// comes back null.
        /// </summary>
        public NetReadBuffer m_ItemPacket;    //角色的装备套装
        public NetReadBuffer m_GenePacket;               //角色基因信息
        public CoupleInfo m_nCoupleInfo = new CoupleInfo();

        /// <summary>
        /// The wire order differs from the field order: ID, name, sex, skin, group position, group
        /// name, couple info, item blob, gene blob.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            m_strRoleName = DataIn.GetPerfixString();

            m_nRoleSex = DataIn.GetByte();

            m_nRoleSkin = DataIn.GetByte();

            m_nDanceGroupPos = DataIn.GetByte();

            m_strDanceGroup = DataIn.GetPerfixString();

            // m_nCoupleInfo is created along with the object, so it can be decoded into without a
            // null check.
            m_nCoupleInfo.DoDecode(DataIn);

            byte[] itemData = DataIn.GetFixLenBytes();
            if (itemData != null)
            {
                m_ItemPacket = new NetReadBuffer(itemData);
            }
            byte[] geneData = DataIn.GetFixLenBytes();
            if (geneData != null)
            {
                m_GenePacket = new NetReadBuffer(geneData);
            }
        }
    }

    public class CoupleInfo
    {
        public uint m_CoupleRoleId;
        public string m_CoupleName = string.Empty;
        public bool m_HasMarried = false;
        public uint m_Intimacy = 0;
        public byte m_CoupleTitle = 0;
        public uint m_CoupleDate = 0;
        public uint m_WeddingDate = 0;
        public string m_LoveDeclaration = string.Empty;
        public uint m_nSmallRoleId = 0;

        /// <summary>
        /// Reads the couple role ID, name, intimacy, couple date, wedding date, declaration and
        /// small role ID in that order; m_CoupleTitle is not part of this payload.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_CoupleRoleId = DataIn.GetUInt();
            m_CoupleName = DataIn.GetPerfixString();
            m_Intimacy = DataIn.GetUInt();
            m_CoupleDate = DataIn.GetUInt();
            m_WeddingDate = DataIn.GetUInt();
            //WeddingDate == 0 Ta去说他是单身，
            if (m_WeddingDate > 0)
            {
                m_HasMarried = true;
            }
            else
            {
                m_HasMarried = false;
            }

            m_LoveDeclaration = DataIn.GetPerfixString();
            m_nSmallRoleId = DataIn.GetUInt();
        } 
    }

}
