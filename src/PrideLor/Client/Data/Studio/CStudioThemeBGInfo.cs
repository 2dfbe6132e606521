/*
 * Links a theme to a background by reading a uint record ID, a byte theme ID and a uint background
 * ID, in that order; ToString prints all three.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public class CStudioThemeBGInfo
    {
        public CStudioThemeBGInfo()
        {
        }

        public bool Load(ref XQFileStream file)
        {
            // m_nID is the key CStudioInfoManager uses, and records with 0 there are not
            // registered.
            file.ReadUInt(ref this.m_nID);
            file.ReadByte(ref this.m_bThemeID);
            file.ReadUInt(ref this.m_nBGID);
            return true;
        }

        public override string ToString()
        {
            return string.Format("ID: {0},ThemeID: {1},BGID: {2}", this.m_nID, this.m_bThemeID, this.m_nBGID);
        }

        public uint m_nID;

        public byte m_bThemeID;

        public uint m_nBGID;
    }
}
