// Stands in for the phone platform's share SDK under the project's bridge: the internal platform
// has no share service, so a share is only logged.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's share service: a photo to a micro-blog or to WeChat.
    /// </summary>
    public class PShareLogic
    {
        public static void Share2MicroBlog(string filePath, string shareContent, string platform, string shareuiFlag)
        {
            Debug.Log("Share to " + platform + ": " + filePath + " " + shareContent + " " + shareuiFlag);
        }

        public static void Share2WeChat(string filePath)
        {
            Debug.Log("Share to WeChat: " + filePath);
        }
    }
}
