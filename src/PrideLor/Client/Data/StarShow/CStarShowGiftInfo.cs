/*
 * Holds one gift row, keyed by item type, with the favor level and the favor amount that item
 * adds.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowGiftInfo : IStaticDataBase, IXQFileLoadable
    {
        private uint m_nItemType;
        private byte m_nFavorLevel;
        private short m_nAddFavor;

        public CStarShowGiftInfo()
            : base()
        { }

        public uint ID
        {
            // The item type serves as the row key.
            get { return m_nItemType; }
        }

        public byte FavorLevel
        {
            get { return m_nFavorLevel; }
        }

        public short AddFavor
        {
            get { return m_nAddFavor; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                this.m_nItemType = file.ReadUInt();
                this.m_nFavorLevel = file.ReadByte();
                this.m_nAddFavor = file.ReadShort();
                // A second short is read and discarded so the stream lands at the start of the
                // next row.
                file.ReadShort();
                return true;
            }

            return false;
        }
    }

}
