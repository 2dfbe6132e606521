/*
 * Reads one family-name entry: a uint ID, then a ushort length, then a string of that length, into
 * the public fields. ID exposes m_nID, and Load always returns true.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Data.RoleName
{
    public class CRoleFamilyName : IStaticDataBase, IXQFileLoadable
    { 
        public uint m_nID;
        public string m_StrFamilyName;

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

            file.ReadString(ref m_StrFamilyName, nSize);
            return true;
        }
    }
}
