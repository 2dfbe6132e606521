/*
 * Describes one studio background record, reads it field by field from a binary stream, and prints
 * its ID, name and texture through ToString.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public class CStudioBGInfo
    {
        public CStudioBGInfo()
        {
        }

        /// <summary>
        /// Stream layout: uint ID, then a ushort length and the name, then a ushort length and the
        /// texture, then a uint required item type and a ushort required item count. Always returns
        /// true, whatever the reads produce.
        /// </summary>
        public bool Load(ref XQFileStream file)
        {
            file.ReadUInt(ref this.m_nBGID);
            // One length variable serves both strings; each ReadUShort overwrites it before its
            // string is read.
            ushort len = 0;
            file.ReadUShort(ref len);
            file.ReadString(ref this.m_strName, len);
            file.ReadUShort(ref len);
            file.ReadString(ref this.m_strTexture, len);
            file.ReadUInt(ref this.m_nRequiredItemType);
            file.ReadUShort(ref this.m_nRequiredItemCount);
            return true;
        }

        public override string ToString()
        {
            return string.Format("m_nBGID: {0},Name: {1},Texture: {2}", this.m_nBGID, this.m_strName, this.m_strTexture);
        }

        public uint m_nBGID;

        public string m_strName = "a";

        public string m_strTexture = "a";

        public uint m_nRequiredItemType;

        public ushort m_nRequiredItemCount;
    }
}
