namespace PrideLor.Client.Data.Buff
{
    /// <summary>
    /// A buff of the buff table: its text for the detail box.
    /// </summary>
    public class CBuffInfo
    {
        public ushort BuffType;
        public string Infomation = string.Empty;
    }
}
