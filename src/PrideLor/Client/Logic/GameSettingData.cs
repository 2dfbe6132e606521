using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// Whether the feedback mark shows: set when feedback data comes, cleared when the feedback
    /// window is opened or the account logs out. A change is broadcast as "Feedback".
    /// </summary>
    public class GameSettingData
    {
        public static bool IsShowFeedback;

        public static void SetShowData(bool isShow)
        {
            IsShowFeedback = isShow;
            Messenger<bool>.Broadcast("Feedback", isShow);
        }

        public static void ClearFeedbackCache()
        {
            IsShowFeedback = false;
        }
    }
}
