/*
 * Holds one group action record: an ID, four per-position animation names, an icon, an atlas, and
 * the item and count it consumes. Load reads these in a fixed binary order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public class CStudioGroupActionInfo
    {
        public CStudioGroupActionInfo()
        {
        }

        /// <summary>
        /// Each of the six strings is preceded by its ushort length, in the order position 1 to 4,
        /// icon, atlas. The uint item ID and ushort count follow. Always returns true.
        /// </summary>
        public bool Load(ref XQFileStream file)
        {
            file.ReadUInt(ref this.m_ID);
            // The length variable is reused for every string, and each ReadUShort overwrites it
            // first.
            ushort len = 0;
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Pos1Ani, len);
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Pos2Ani, len);
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Pos3Ani, len);
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Pos4Ani, len);
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Icon, len);
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Atlas, len);
            file.ReadUInt(ref this.m_nConsumeItemID);
            file.ReadUShort(ref this.m_nConsumeItemCount);
            return true;
        }

        public uint m_ID;

        /// <summary>
        /// CStudioInfoManager maps zero-based positions onto these fields: pos 0 is m_Pos1Ani, up
        /// to pos 3, which is m_Pos4Ani.
        /// </summary>
        public string m_Pos1Ani = string.Empty;

        public string m_Pos2Ani = string.Empty;

        public string m_Pos3Ani = string.Empty;

        public string m_Pos4Ani = string.Empty;

        public string m_Icon = string.Empty;

        public string m_Atlas = string.Empty;

        /// <summary>
        /// Read after all six strings, so any change in string handling shifts these two values.
        /// </summary>
        public uint m_nConsumeItemID;

        public ushort m_nConsumeItemCount;
    }
}
