/*
 * Describes one studio theme: its ID, name, player limit, invitee type, default background,
 * required level and item, default time, and whether it can be renewed and at what item cost. Load
 * reads all of these in a fixed binary order.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public class CStudioThemeInfo
    {
        public CStudioThemeInfo()
        {
        }

        /// <summary>
        /// Stream order: byte ID, ushort length and name, byte, byte, uint, ushort, uint, ushort,
        /// uint, bool, uint, ushort, uint. Reordering any read shifts every later field. Always
        /// returns true.
        /// </summary>
        public bool Load(ref XQFileStream file)
        {
            file.ReadByte(ref this.m_ID);
            ushort len = 0;
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_ThemeName, len);
            file.ReadByte(ref this.m_MaxPlayerCount);
            file.ReadByte(ref this.m_ThemeInviteeType);
            file.ReadUInt(ref this.m_ThemeDefaultBG);
            file.ReadUShort(ref this.m_RequiredLevel);
            file.ReadUInt(ref this.m_nRequiredItemType);
            file.ReadUShort(ref this.m_nRequiredItemCount);
            file.ReadUInt(ref this.m_nDefaultTimeCount);
            file.ReadBool(ref this.m_bCanRenew);
            file.ReadUInt(ref this.m_nRenewRequiredItemType);
            file.ReadUShort(ref this.m_nRenewRequirtedItemCount);
            file.ReadUInt(ref this.m_nRenewTimeCount);
            return true;
        }

        /// <summary>
        /// A byte ID, which CStudioInfoManager rejects when it is 0, so registered themes have IDs
        /// from 1 to 255.
        /// </summary>
        public byte m_ID;

        public string m_ThemeName = string.Empty;

        public byte m_MaxPlayerCount;

        public byte m_ThemeInviteeType;

        public uint m_ThemeDefaultBG;

        public ushort m_RequiredLevel;

        public uint m_nRequiredItemType;

        public ushort m_nRequiredItemCount;

        public uint m_nDefaultTimeCount;

        /// <summary>
        /// The three renewal fields after this one are read whatever its value.
        /// </summary>
        public bool m_bCanRenew;

        public uint m_nRenewRequiredItemType;

        public ushort m_nRenewRequirtedItemCount;

        public uint m_nRenewTimeCount;
    }
}
