namespace PrideLor.Client.Data.HeadBorder
{
    /// <summary>
    /// One tab of the head border table: its id and the name on its button.
    /// </summary>
    public class CHeadBorderTabInfo
    {
        public ushort TabID;
        public string TabName = string.Empty;
    }
}
