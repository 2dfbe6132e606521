/*
 * Reads one row of the title tab table: a ushort tab ID, exposed as a uint ID, followed by its
 * description string, in that order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Title
{

    public class CTabInfo : IStaticDataBase
    {
        private ushort m_nTabID;

        public uint ID
        {
            get { return m_nTabID; }
        }

        /// <summary>
        /// 该标签的描述
        /// </summary>
        public string TabDescription { get; private set; }

        public bool Load(XQFileStream file)
        {
            // With a null stream nothing is read and false is returned.
            if (file != null)
            {

                m_nTabID = file.ReadUShort();
                TabDescription = file.ReadString();
                return true;
            }

            return false;
        }
    }
}
