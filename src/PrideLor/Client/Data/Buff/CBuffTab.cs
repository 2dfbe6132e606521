using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Buff
{
    /// <summary>
    /// One tab of the buff list: its id, title and icon.
    /// </summary>
    public class CBuffTab
    {
        public byte BuffTabID;
        public string TabName = string.Empty;
        public BuffIcon IconInfo;
    }
}
