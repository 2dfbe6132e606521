/*
 * Reads one single action record from a binary stream: a uint ID, then a ushort-length-prefixed
 * name, then a ushort-length-prefixed animation name.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public class CStudioSingleActionInfo
    {
        public CStudioSingleActionInfo()
        {
        }

        public bool Load(ref XQFileStream file)
        {
            file.ReadUInt(ref this.m_ID);
            // One length variable serves both strings; each ReadUShort overwrites it first.
            ushort len = 0;
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_Name, len);
            file.ReadUShort(ref len);
            file.ReadString2(ref this.m_AnimationName, len);
            // Always returns true, whatever the reads produce.
            return true;
        }

        public uint m_ID;

        public string m_Name = string.Empty;

        public string m_AnimationName = string.Empty;
    }
}
