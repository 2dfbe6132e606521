/*
 * Reads one male-name entry: a uint ID, then a ushort length that sets how long the following
 * string is. ID returns m_nID, and Load always returns true.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Data.RoleName
{
    public class CRoleMaleName : IStaticDataBase, IXQFileLoadable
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
