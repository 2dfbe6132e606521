// Stands in for the phone platform's feedback SDK under the project's bridge: the internal
// platform has no feedback service, so opening it and sending to it are only logged.
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The project's bridge to the platform's feedback service: its page for an account on a
    /// server, and the feedback the player wrote there.
    /// </summary>
    public class PFeedbackLogic
    {
        public static void ShowFeedback(string accountId, string serverId)
        {
            Debug.Log("Feedback page for account " + accountId + " on server " + serverId);
        }

        public static void SendFeedBackInfo()
        {
            Debug.Log("Feedback sent");
        }
    }
}
