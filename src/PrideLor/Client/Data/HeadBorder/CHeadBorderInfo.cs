namespace PrideLor.Client.Data.HeadBorder
{
    /// <summary>
    /// One head border of the table: its id and how long it is valid once got.
    /// </summary>
    public class CHeadBorderInfo
    {
        public ushort PhotoBoxID;
        public int ValidTime;
    }
}
