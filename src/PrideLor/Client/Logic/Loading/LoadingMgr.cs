/*
 * Static entry points for loading screens: show, hide and resource-check states go out as
 * Messenger broadcasts, and RequestProgressMsg sends the room-loading progress byte to the server.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Loading
{
    public class LoadingMgr
    {
        public static void ShowLoading(bool bShow)
        {
            // The same event both shows (true) and hides (false).
            Messenger<bool>.Broadcast("SHOW_LOADING", bShow, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void HideViolently()
        {
            Messenger.Broadcast("HIDE_VIOLENTLY", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static void RequestProgressMsg(byte progressVal)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_LoadingStartRoomProgress()
            {
                m_nRate = progressVal
            });
        }

        public static void CheckResCheckConfig()
        {
            CheckResLoadingShow(CheckResLoadingType.CheckConfig);
        }

        public static void CheckResDownloadConfig()
        {
            CheckResLoadingShow(CheckResLoadingType.DownloadConfig);
        }

        public static void CheckResFinish()
        {
            CheckResLoadingShow(CheckResLoadingType.None);
        }

        private static void CheckResLoadingShow(CheckResLoadingType content)
        {
            // Unlike ShowLoading and HideViolently, this uses REQUIRE_LISTENER. CheckResFinish
            // sends CheckResLoadingType.None through it.
            Messenger<CheckResLoadingType>.Broadcast("CHECK_RES_LOADING_SHOW", content, MessengerMode.REQUIRE_LISTENER);
        }
    }
}
