/*
 * Reads one female-name entry: a uint ID, a ushort length and a string of that length, into the
 * public fields. ID returns m_nID, and Load reports true in every case.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Data.RoleName
{
    public class CRoleFemaleName : IStaticDataBase, IXQFileLoadable
    { 
        public uint m_nID;
        public string m_StrName;

        public uint ID
        {
            get
            {
                return m_nID;
            }
        }
        
        public bool Load(XQFileStream file)
        {
            file.ReadUInt(ref m_nID);

            ushort nSize = 0;

            file.ReadUShort(ref nSize);

            file.ReadString(ref m_StrName, nSize);
            return true;
        }
    }
}
