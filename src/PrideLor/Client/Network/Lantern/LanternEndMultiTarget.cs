/*
 * Holds a target type and two uint mask values, with no decoding logic of its own.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternEndMultiTarget
    {
        public byte m_TargetType;
        public uint m_TargetMask;
        public uint m_GetMask;
    }
}
