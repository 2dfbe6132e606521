/*
 * Reads one name-symbol entry: a uint ID, a ushort length, then the symbol string of that length,
 * into public fields. ID exposes m_nID, and Load returns true.
 */
using PrideLor.Client.Common;


namespace PrideLor.Client.Data.RoleName
{
    public class CRoleNameSymbol : IStaticDataBase, IXQFileLoadable
    { 
        public uint m_nID;
        public string m_StrSymbol;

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

            file.ReadString(ref m_StrSymbol, nSize);
            return true;
        }
    }
}
