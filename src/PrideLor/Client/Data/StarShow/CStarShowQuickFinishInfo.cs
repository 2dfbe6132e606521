/*
 * Maps a duration, used as the row ID, to a price.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowQuickFinishInfo : IStaticDataBase, IXQFileLoadable
    {
        private uint m_nDuration;
        private int m_nPrice;

        public CStarShowQuickFinishInfo()
            : base()
        { }

        public uint ID
        {
            // The duration serves as the key, so each duration has one price.
            get { return m_nDuration; }
        }

        public int Price
        {
            get { return m_nPrice; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                m_nDuration = file.ReadUInt();
                m_nPrice = file.ReadInt();

                return true;
            }

            return false;
        }
    }

}
