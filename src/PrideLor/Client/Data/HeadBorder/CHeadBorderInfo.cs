namespace PrideLor.Client.Data.HeadBorder
{
    /// <summary>
    /// One head border of the table: its id and how long it is valid once got, the tab it is listed
    /// under, and what the head-border screen shows of it (name, icon, how it is got, stars).
    /// </summary>
    public class CHeadBorderInfo
    {
        public ushort PhotoBoxID;
        public int ValidTime;
        public ushort TabID;
        public string PhotoBoxName = string.Empty;
        public string PhotoBoxIcon = string.Empty;
        public string WayOfGain = string.Empty;
        public int Rare;
    }
}
