namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// The data of a tip entry of the message box, handed back to the function named when it was
    /// added.
    /// </summary>
    public class TipInfo
    {
        public string tips = string.Empty;
        public TipMsgType type;
        public object paramYes;
    }
}
