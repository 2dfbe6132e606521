using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.FashionValue
{
    /// <summary>
    /// Missing from the first commit and written from its users (SigninUI_Control, FashionValueLogic):
    /// the server tells a player who played before fashion values came (MSG_S2C_OldPlayerFashionTips)
    /// that the tip about them is due; it is shown once, as the sign-in window closes.
    /// </summary>
    public static class FashionValueData
    {
        public static bool NeedFirstFashionTips;

        public static void ShowFirstFashionTips()
        {
            if (NeedFirstFashionTips)
            {
                NeedFirstFashionTips = false;
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FashionValue_FirstTips"));
            }
        }
    }
}
