// Stands in for the phone platform's voice SDK under the project's bridge: the internal platform
// has no voice service, so nothing is played and the calls are only logged.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's voice service: the role's voice login and the
    /// playing of a voice message.
    /// </summary>
    public class PSpeechLogic
    {
        public static void VoiceLogin(string roleID)
        {
            Debug.Log("Platform voice login " + roleID);
        }

        public static void PlaySpeech(string voiceUrl)
        {
            Debug.Log("Platform voice play " + voiceUrl);
        }

        public static void StopSpeech()
        {
            Debug.Log("Platform voice stop");
        }
    }
}
