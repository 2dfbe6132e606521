/*
 * Maps a refresh count, used as the row ID, to a price.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowRefreshInfo : IStaticDataBase, IXQFileLoadable
    {
        private ushort m_nTimes;
        private int m_nPrice;

        public CStarShowRefreshInfo()
            : base()
        { }

        public uint ID
        {
            // The count is a ushort widened to uint, so IDs range from 0 to 65535.
            get { return m_nTimes; }
        }

        public int Price
        {
            get { return m_nPrice; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                m_nTimes = file.ReadUShort();
                m_nPrice = file.ReadInt();

                return true;
            }

            return false;
        }
    }
}
