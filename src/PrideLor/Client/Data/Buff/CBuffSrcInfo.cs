using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Buff
{
    /// <summary>
    /// Where a buff comes from (an item, VIP, ...): the icon it shows with and its scale.
    /// </summary>
    public class CBuffSrcInfo
    {
        public byte BuffSrcType;
        public BuffIcon IconInfo;
        public float Scale = 1f;
    }
}
