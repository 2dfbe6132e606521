// Stands in for the phone platform's SDK under the project's bridge: the platform is the internal
// one, with no login, payment, share or device service of its own. Calls are logged; a payment
// answers unpaid, on the next frame.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the phone platform's SDK: login and logout, payment, the user
    /// centre, share, device calls and the messages the platform sends back.
    /// </summary>
    public class PCommonLogic
    {
        /// <summary>
        /// What the payment callback is told when nothing was paid.
        /// </summary>
        public const string PAY_RESULT_UNPAID = "0";

        private static Dictionary<string, PCallback<string>> s_MessageCallbacks = new Dictionary<string, PCallback<string>>();
        private static PCallback<string> s_PayCallBack;
        private static PCallback<string> s_PackageDownloadedCallBack;
        private static PCallback<string> s_FeedbackDataCallBack;
        private static PCallback<string> s_LogoutCallBack;

        public static Platform_Type PlatformID
        {
            get { return Platform_Type.Internal; }
        }

        /// <summary>
        /// A platform message is answered by the callback of its name.
        /// </summary>
        public static void RegisterMessageCallback(PCallback<string> callback)
        {
            if (callback != null)
            {
                s_MessageCallbacks[callback.Method.Name] = callback;
            }
        }

        public static void RemoveAllMessageCallback()
        {
            s_MessageCallbacks.Clear();
        }

        public static void OnPackageDownloaded(PCallback<string> callback)
        {
            s_PackageDownloadedCallBack = callback;
        }

        public static void GetFeedbackData(PCallback<string> callback)
        {
            s_FeedbackDataCallBack = callback;
        }

        public static void OnMessageLogout(PCallback<string> callback)
        {
            s_LogoutCallBack = callback;
        }

        public static void ShowToast(string toast)
        {
            Debug.Log("Toast: " + toast);
        }

        public static void CallPlatformMethod(string methodName, params string[] args)
        {
            Debug.Log("Platform method " + methodName + "(" + string.Join(", ", args ?? new string[0]) + ")");
        }

        public static void SendPlatformMessage(PEventMessage message)
        {
            Debug.Log("Platform message " + message);
        }

        public static void SendLoginMessage(PCallback<string> callback)
        {
            SendPlatformMessage(PEventMessage.Login);
        }

        /// <summary>
        /// The internal platform has no account of its own to sign out of: the logout is done at
        /// once.
        /// </summary>
        public static void SendLoginOutMessage(PCallback callback)
        {
            SendPlatformMessage(PEventMessage.LoginOut);
            if (callback != null)
            {
                callback();
            }
        }

        public static void SendUserCenterMessage()
        {
            SendPlatformMessage(PEventMessage.UserCenter);
        }

        public static void SendEnterWorldMessage()
        {
            SendPlatformMessage(PEventMessage.EnterWorld);
        }

        public static void SendExitWorldMessage()
        {
            SendPlatformMessage(PEventMessage.ExitWorld);
        }

        public static void SendAntiAddictionMessage(PCallback<string> callback)
        {
            SendPlatformMessage(PEventMessage.AntiAddiction);
        }

        public static void SendPayMsgCallBack(PCallback<string> callback)
        {
            s_PayCallBack = callback;
        }

        /// <summary>
        /// A payment through the platform is never made: it answers unpaid, on the next frame, to
        /// the pay callback registered by then.
        /// </summary>
        public static void SendPaymentMessage()
        {
            SendPlatformMessage(PEventMessage.Payment);
            AnswerLater(delegate()
            {
                Debug.Log("Platform payment: unpaid");
                if (s_PayCallBack != null)
                {
                    s_PayCallBack(PAY_RESULT_UNPAID);
                }
            });
        }

        /// <summary>
        /// The platform answers a call on the next frame, as a phone platform's SDK does.
        /// </summary>
        public static void AnswerLater(PCallback answer)
        {
            MainCoroutine.InitMainCoroutine();
            MainCoroutine.mainCoroutine.StartCoroutine(NextFrame(answer));
        }

        private static IEnumerator NextFrame(PCallback answer)
        {
            yield return null;
            answer();
        }

        /// <summary>
        /// The platform's camera or album picture. Nothing is drawn, so the picture is the screen's
        /// (a blank placeholder), kept in the folder as the big and the small photo named by the
        /// role and the photo's type ("roleId_1.jpg", "roleId_0.jpg"); the callback then gets its name.
        /// </summary>
        public static void CaptureTexture(PCallback<string> callback, byte type, uint roleId, string dir)
        {
            CaptureTexture(callback, type, roleId, dir, 0, 0, 0, 0);
        }

        public static void CaptureTexture(PCallback<string> callback, byte type, uint roleId, string dir, int width, int height, int smallWidth, int smallHeight)
        {
            ScreenCapture.CaptureScreenshot(dir + roleId + "_" + (byte)PhotoType.Big + ".jpg");
            ScreenCapture.CaptureScreenshot(dir + roleId + "_" + (byte)PhotoType.Small + ".jpg");
            callback(roleId.ToString());
        }

        public static void ClearUnusedView()
        {
        }

        public static string GetStorageDir()
        {
            return Application.persistentDataPath + "/";
        }

        public static string GetAndroidSDCardDir()
        {
            return Application.persistentDataPath + "/";
        }
    }
}
