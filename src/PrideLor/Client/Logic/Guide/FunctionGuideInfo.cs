namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// A function guide's dialog: its text, whether it can be stopped, who hears its buttons, how
    /// it shows and that way's own values, in the order the guide control reads them.
    /// </summary>
    public class FunctionGuideInfo
    {
        public string mTips;
        public bool mCanStop;
        public IFunctionHandler mHandler;
        public FunctionGuideShowType mShowType;
        public object[] mParams;
    }
}
