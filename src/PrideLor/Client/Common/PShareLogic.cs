// Stands in for the phone platform's share SDK under the project's bridge: the internal platform
// has no share service, so a share is logged, and a micro-blog share is answered on the next frame
// as a platform answers it: done when the photo is there, failed when it is not.
using System.IO;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's share service: a photo to a micro-blog or to WeChat.
    /// </summary>
    public class PShareLogic
    {
        /// <summary>
        /// The answer is the share's flag, its result and its platform, joined by "&amp;@&amp;",
        /// to MainLogic.ShareSuc.
        /// </summary>
        public static void Share2MicroBlog(string filePath, string shareContent, string platform, string shareuiFlag)
        {
            Debug.Log("Share to " + platform + ": " + filePath + " " + shareContent + " " + shareuiFlag);
            string result = File.Exists(filePath) ? "success" : "fail";
            PCommonLogic.AnswerLater(delegate()
            {
                MainLogic.ShareSuc(shareuiFlag + "&@&" + result + "&@&" + platform);
            });
        }

        public static void Share2WeChat(string filePath)
        {
            Debug.Log("Share to WeChat: " + filePath);
        }
    }
}
