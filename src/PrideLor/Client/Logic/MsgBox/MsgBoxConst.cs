using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// The titles of the message-box entries that MainLogic adds; each is the tips text of its own name.
    /// </summary>
    public static class MsgBoxConst
    {
        public static string Function_MailVipReissue
        {
            get { return SystemTips.GetTipsContent("Function_MailVipReissue"); }
        }

        public static string Function_LanternVit
        {
            get { return SystemTips.GetTipsContent("Function_LanternVit"); }
        }
    }
}
