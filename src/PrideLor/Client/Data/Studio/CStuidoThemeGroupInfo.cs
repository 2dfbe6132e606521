/*
 * Links a theme to a group action by reading a uint record ID, a byte theme ID and a uint group
 * action ID, in that order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public class CStuidoThemeGroupInfo
    {
        public CStuidoThemeGroupInfo()
        {
        }

        public bool Load(ref XQFileStream file)
        {
            // CStudioInfoManager keys records by m_ID and drops those where it is 0.
            file.ReadUInt(ref this.m_ID);
            file.ReadByte(ref this.m_ThemeID);
            file.ReadUInt(ref this.m_GroupActionID);
            return true;
        }

        public uint m_ID;

        public byte m_ThemeID;

        public uint m_GroupActionID;
    }
}
