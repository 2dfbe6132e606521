using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Third
{
    /// <summary>
    /// The account the player signed in with through the platform, the server chosen, the kind of
    /// user and the adult check.
    /// </summary>
    public class ThirdData
    {
        public enum TencentPlatform : byte
        {
            QQ,
            WeChat,
        }

        public static string m_AccountId = string.Empty;
        public static string m_AccountName = string.Empty;
        public static string m_Pid = string.Empty;
        public static string m_Puid = string.Empty;
        public static string m_ServerId = string.Empty;
        public static string m_ServerName = string.Empty;
        public static int m_LastServerId;
        public static TencentPlatform m_SelectedTencentPlatform = TencentPlatform.QQ;

        /// <summary>
        /// 0 while the player has not passed the adult check.
        /// </summary>
        public static int Adult;
        public static Callback m_AdultCallBk;

        private static UserType s_CurUserType = UserType.None;

        public static UserType CurUserType
        {
            get { return s_CurUserType; }
        }

        /// <summary>
        /// The user type as the platform gives it, a number; anything else is no type.
        /// </summary>
        public static void SetUserType(string userType)
        {
            sbyte value;
            s_CurUserType = sbyte.TryParse(userType, out value) ? (UserType)value : UserType.None;
        }
    }
}
